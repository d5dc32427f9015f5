-- The product database (RenreTro): the tables, views and procedures that the code reads, writes and calls.
-- Loaded into the database RenreTro by stubs/SqlServer/start.sh.

-- Area B: administration and environments (selvetro_admin_* tables, sp_selvetro_admin_* procedures except purge).

-- Environments: 032 EnvironmentDb, AdminDb, AdminBusinessService.5; 033 EnvironmentDb; 037 DatabaseHelper;
-- 031 LINQ selvetro_admin_BizTalkEnvironment.cs (all its mapped columns); 016 Helper; 038/039 SqlInstanceHelper
CREATE TABLE [dbo].[selvetro_admin_BizTalkEnvironment] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL UNIQUE,
    [Name] nvarchar(20) NOT NULL,
    [BizTalkMgmtSqlInstance] nvarchar(250) NOT NULL,
    [BizTalkMgmtDb] nvarchar(50) NOT NULL,
    [BizTalkVersion] nvarchar(20) NULL,
    [IsSetupIdentified] bit NULL,
    [IsEventViewerMonitoringEnabled] bit NULL DEFAULT 0,
    [IsPerformanceMonitoringEnabled] bit NULL,
    [Sequence] int NULL,
    [IsActive] bit NULL,
    [InboundTrackingProfile] xml NULL,
    [OutboundTrackingProfile] xml NULL,
    [LicenseKey] nvarchar(1000) NULL,
    [EnvironmentHash] nvarchar(150) NULL,
    [LastAccessed] datetime NULL DEFAULT GETUTCDATE(),
    [ColorCode] nvarchar(15) NULL
)
GO

-- Licence activations, one per environment: 032 EnvironmentDb (Insert/Update/Read), AdminDb.GetLicenseKey
CREATE TABLE [dbo].[selvetro_admin_LicenseActivation] (
    [EnvironmentId] uniqueidentifier NOT NULL PRIMARY KEY,
    [LicenseEnvironmentType] nvarchar(50) NULL,
    [LicenseEdition] nvarchar(50) NULL,
    [CommercialLicenseType] nvarchar(50) NULL,
    [LicenseEnterpriseEdition] nvarchar(50) NULL,
    [ProductLicenseType] nvarchar(50) NULL,
    [LicenseAction] nvarchar(50) NULL,
    [OrderNumber] nvarchar(256) NULL,
    [LicenseCode] nvarchar(max) NULL,
    [MaxBizTalkServers] int NOT NULL DEFAULT 0,
    [MaxBizTalkApplications] int NOT NULL DEFAULT 0,
    [ExpiryDate] nvarchar(50) NULL,
    [ActivatedDeactivatedDate] nvarchar(50) NULL,
    [IsAutoActivate] bit NOT NULL DEFAULT 0,
    [IsManualActivation] bit NOT NULL DEFAULT 0,
    [LastRequestedBy] nvarchar(256) NULL,
    [LicenseKey] nvarchar(max) NULL
)
GO

-- Settings by key (no unique key: 032 AdminDb.3 inserts again when a stored value is empty):
-- 032 AdminDb.*, 037 DatabaseHelper, 031 MailConfigurationDB, 012 DatabaseManager, 016 Helper
CREATE TABLE [dbo].[selvetro_admin_GlobalProperties] (
    [SettingKey] nvarchar(256) NOT NULL,
    [SettingValue] nvarchar(max) NULL
)
GO

-- Database version: 032 AdminDb.GetDBVersion, 038/039 SqlInstanceHelper
CREATE TABLE [dbo].[selvetro_admin_DBVersion] (
    [DatabaseMajor] int NULL,
    [DatabaseMinor] int NULL,
    [DatabaseBuildNumber] int NULL,
    [DatabaseRevision] int NULL
)
GO

-- 032 AdminDb.IsFreshInstallation, GetInstalledDBVersion
CREATE TABLE [dbo].[selvetro_admin_DBVersion_History] (
    [DatabaseMajor] int NULL,
    [DatabaseMinor] int NULL,
    [Description] nvarchar(256) NULL
)
GO

-- 032 AdminDb.GetBizTalkReleases
CREATE TABLE [dbo].[selvetro_admin_BizTalkRelease] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [BizTalkEdition] nvarchar(256) NULL,
    [BizTalkVersion] nvarchar(50) NULL,
    [ReleaseDate] datetime NULL,
    [BizTalkMajor] nvarchar(50) NULL
)
GO

-- User profiles: 032 UserAccessPolicyDb, AdminDb, DashboardDb, GovernanceAuditDb
CREATE TABLE [dbo].[selvetro_admin_UserProfile] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [DomainName] nvarchar(256) NOT NULL,
    [UserOrRoleName] nvarchar(256) NOT NULL,
    [FirstName] nvarchar(256) NULL,
    [LastName] nvarchar(256) NULL,
    [ImageUrl] nvarchar(max) NULL,
    [Email] nvarchar(256) NULL,
    [Telephone] nvarchar(256) NULL,
    [TimeZoneId] nvarchar(256) NULL,
    [DateTimeFormat] nvarchar(256) NULL,
    [IsFirsttimeDemoShown] bit NULL DEFAULT 0,
    UNIQUE ([DomainName], [UserOrRoleName])
)
GO

-- Super users and admin roles: 032 UserAccessPolicyDb, AdminDb.2, EnvironmentDb; 033 EnvironmentDb
CREATE TABLE [dbo].[selvetro_admin_AdminUserOrRole] (
    [DomainName] nvarchar(256) NOT NULL,
    [UserOrRoleName] nvarchar(256) NOT NULL,
    [ServiceBusIdentity] nvarchar(256) NULL,
    [IsRole] bit NULL DEFAULT 0,
    [CreatedBy] nvarchar(256) NULL,
    [CreatedDate] datetime NULL,
    PRIMARY KEY ([DomainName], [UserOrRoleName])
)
GO

-- Per-environment user access policies: 032 UserAccessPolicyDb, CustomSqlDb, AdminDb.2, EnvironmentDb
CREATE TABLE [dbo].[selvetro_admin_UserAccessPolicy] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [DomainName] nvarchar(256) NOT NULL,
    [UserOrRoleName] nvarchar(256) NOT NULL,
    [ServiceBusIdentity] nvarchar(256) NULL,
    [IsRole] bit NULL DEFAULT 0,
    [SerializedUserAccessPolicy] nvarchar(max) NULL,
    [CreatedBy] nvarchar(256) NULL,
    [CreatedDate] datetime NULL,
    [CustomProfileId] int NULL,
    UNIQUE ([EnvironmentId], [DomainName], [UserOrRoleName])
)
GO

-- Access policy templates: 032 UserAccessPolicyDb (custom profiles), EnvironmentDb.GetStoredUserAccessPolicies
CREATE TABLE [dbo].[selvetro_admin_StoredUserAccessPolicyProfiles] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ProfileName] nvarchar(256) NOT NULL,
    [Description] nvarchar(max) NULL,
    [SerializedUserAccessPolicyData] nvarchar(max) NULL,
    [IsCustom] bit NOT NULL DEFAULT 0,
    [CreatedBy] nvarchar(256) NULL,
    [CreatedDate] datetime NULL
)
GO

-- Dashboards per user (UserId = UserProfile.Id, all-zero GUID for global ones): 032 DashboardDb, MigrationHelper.3/.4/.5
CREATE TABLE [dbo].[selvetro_admin_UserProfile_Dashboards] (
    [UserId] uniqueidentifier NULL,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [DashboardName] nvarchar(256) NOT NULL,
    [Type] nvarchar(50) NOT NULL,
    [IsGlobalDashboard] bit NOT NULL DEFAULT 0,
    [Widgets] nvarchar(max) NULL,
    [IsBasicWidgetEnabled] bit NOT NULL DEFAULT 0
)
GO

-- ESB exception portal settings: 032 AdminDb, AdminDb.6, GovernanceAuditDb, EsbExceptionDb; 034 BizTalkManagementDb
CREATE TABLE [dbo].[selvetro_admin_EsbExceptionDb] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [EnvironmentId] uniqueidentifier NOT NULL UNIQUE,
    [EsbExceptionDbConnString] nvarchar(max) NULL,
    [SOAPOnRampUrl] nvarchar(max) NULL,
    [WCFOnRampUrl] nvarchar(max) NULL,
    [ItinerarySOAPOnRampUrl] nvarchar(max) NULL,
    [ItineraryWCFOnRampUrl] nvarchar(max) NULL,
    [HTTPReceiveLocationUrl] nvarchar(max) NULL,
    [ConfiguredHTTPReceiveLocations] nvarchar(max) NULL
)
GO

-- Monitor service HA nodes: 037 DatabaseHelper (IsActiveServer, UnregisterActiveServer), 032 MonitoringServiceDB
CREATE TABLE [dbo].[selvetro_admin_MonitoringServerHA] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [RegisteredServer] nvarchar(150) NOT NULL UNIQUE,
    [CurrentlyActive] bit NOT NULL DEFAULT 0,
    [LastLiveTiming] datetime NULL
)
GO

-- Service bus relay registration (a single row): 032 AdminDb.2, 037 DatabaseHelper
CREATE TABLE [dbo].[selvetro_admin_ServiceBusRegistration] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ServiceBusEncryptedKey] nvarchar(max) NULL,
    [IsEnabled] bit NOT NULL DEFAULT 0,
    [CreatedBy] nvarchar(256) NULL,
    [CreatedDate] datetime NULL
)
GO

-- Registered relay listeners: 037 DatabaseHelper (insert, delete, truncate), 032 AdminDb.2
CREATE TABLE [dbo].[selvetro_admin_ServiceBusRegistry] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [ServiceName] nvarchar(256) NULL,
    [ServiceUri] nvarchar(1000) NULL,
    [RegistrationTime] datetime NULL
)
GO

-- 032 AdminDb.5 (Get/Manage/DeleteSystemProfile)
CREATE TABLE [dbo].[selvetro_admin_SystemProfile] (
    [EnvironmentId] uniqueidentifier NOT NULL PRIMARY KEY,
    [SerializedSystemProfile] nvarchar(max) NULL,
    [CreatedBy] nvarchar(256) NULL,
    [CreatedDate] datetime NULL
)
GO

-- Notification e-mail templates (alarms point at Id): 032 AdminDb.5, 037 EmailNotification/CreateMailActivityImpl
CREATE TABLE [dbo].[selvetro_admin_EmailTemplate] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TemplateName] nvarchar(256) NOT NULL,
    [Description] nvarchar(max) NULL,
    [TemplateContent] nvarchar(max) NULL,
    [EmailFormat] nvarchar(max) NULL,
    [IsDefault] bit NOT NULL DEFAULT 0,
    [CreatedBy] nvarchar(256) NULL,
    [CreatedDate] datetime NULL
)
GO

-- 032 AdminDb.6 (calendars; selvetro_alert_BusinessHolidayCalendar.CalendarId points at Id)
CREATE TABLE [dbo].[selvetro_admin_BusinessHolidayCalendar] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CalendarName] nvarchar(256) NOT NULL,
    [Description] nvarchar(max) NULL,
    [SerializedBusinessHolidayCalendar] nvarchar(max) NULL,
    [IsActive] bit NOT NULL DEFAULT 0,
    [CreatedBy] nvarchar(256) NULL,
    [CreatedDate] datetime NULL
)
GO

-- Polling interval per environment and module (EnvironmentId kept as upper-case text): 032 AdminDb.6, 034 MonitoringDb
CREATE TABLE [dbo].[selvetro_admin_PollingInterval] (
    [EnvironmentId] nvarchar(50) NOT NULL,
    [MonitoringModule] nvarchar(50) NOT NULL,
    [PollingInterval] int NOT NULL,
    PRIMARY KEY ([EnvironmentId], [MonitoringModule])
)
GO

-- 032 AdminDb.6 (MaintainDependencies, GetDependentFileList); 033 AdminDb
CREATE TABLE [dbo].[selvetro_admin_ManageDependencies] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Section] nvarchar(256) NULL,
    [FeatureName] nvarchar(256) NULL,
    [SerializedSourceInfo] nvarchar(max) NULL,
    [SerializedDestinationInfo] nvarchar(max) NULL,
    [LastUpdatedUser] nvarchar(256) NULL,
    [LastUpdatedDateTime] datetime NULL
)
GO

-- Purge policy per module: 032 AdminDb.2 (Get/SetPurgePolicy); read by sp_selvetro_admin_PurgePolicies
CREATE TABLE [dbo].[selvetro_admin_PurgePolicies] (
    [MonitoringModule] nvarchar(50) NOT NULL PRIMARY KEY,
    [TimeLength] int NOT NULL,
    [TimeUnit] nchar(10) NOT NULL
)
GO

-- 032 CacheDb, DBCacheHelper
CREATE TABLE [dbo].[selvetro_admin_Cache] (
    [EnvironmentId] uniqueidentifier NOT NULL,
    [CacheKey] nvarchar(256) NOT NULL,
    [CacheSection] nvarchar(256) NOT NULL,
    [CacheValue] nvarchar(max) NULL,
    [CacheExpiration] datetime NULL,
    PRIMARY KEY ([EnvironmentId], [CacheKey], [CacheSection])
)
GO

-- 032 EnvironmentDb (application groups)
CREATE TABLE [dbo].[selvetro_admin_ApplicationGroup] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [GroupName] nvarchar(256) NOT NULL,
    [Applications] nvarchar(max) NULL,
    [LastModifiedBy] nvarchar(256) NULL,
    [LastModifiedDate] datetime NULL
)
GO

-- 032 RenreTroDb (standby SQL instance per environment)
CREATE TABLE [dbo].[selvetro_admin_DRConfiguration] (
    [EnvironmentId] uniqueidentifier NOT NULL PRIMARY KEY,
    [DRSQLInstanceName] nvarchar(256) NULL
)
GO

-- 032/033 AzureDb, 012 AzureADManager
CREATE TABLE [dbo].[selvetro_admin_AzureSubscription] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [EnvironmentId] uniqueidentifier NOT NULL,
    [SubscriptionName] nvarchar(256) NULL,
    [TenantId] nvarchar(256) NULL,
    [ClientId] nvarchar(256) NULL,
    [SubscriptionId] nvarchar(256) NULL,
    [SecertKey] nvarchar(max) NULL,
    [ManagementCertificate] nvarchar(max) NULL,
    [IsEnabledForMonitoring] bit NOT NULL DEFAULT 0
)
GO

-- 032/033 EnvironmentDb (external integration widgets and placeholders)
CREATE TABLE [dbo].[selvetro_admin_ExternalIntegrationWidget] (
    [WidgetId] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(256) NULL,
    [Description] nvarchar(max) NULL,
    [ScriptPath] nvarchar(max) NULL,
    [WidgetConfig] nvarchar(max) NULL,
    [LogoUrl] nvarchar(max) NULL,
    [IsActive] bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[selvetro_admin_ExternalIntegrationPlaceHolder] (
    [PlaceholderId] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(256) NULL,
    [Description] nvarchar(max) NULL,
    [KeyName] nvarchar(256) NULL,
    [Value] nvarchar(max) NULL
)
GO

-- 032 QueryMgmtDB (saved search queries)
CREATE TABLE [dbo].[selvetro_admin_SavedQueries] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [EnvironmentId] uniqueidentifier NOT NULL,
    [Name] nvarchar(256) NOT NULL,
    [CreatedByUserName] nvarchar(256) NULL,
    [DomainName] nvarchar(256) NULL,
    [QueryType] nvarchar(50) NULL,
    [QuerySubType] nvarchar(256) NULL,
    [IsVisibleInDashboard] bit NOT NULL DEFAULT 0,
    [SerializedCompositeFilter] nvarchar(max) NULL,
    [MaxMatches] int NULL,
    [LastModifiedDate] datetime NULL
)
GO

-- Service bus portal: 032 ServiceBusPortalDb
CREATE TABLE [dbo].[selvetro_admin_ServiceBus_Portal__Partners] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [Name] nvarchar(256) NULL,
    [FirstName] nvarchar(256) NULL,
    [LastName] nvarchar(256) NULL,
    [AdminEmail] nvarchar(256) NULL
)
GO

CREATE TABLE [dbo].[selvetro_admin_ServiceBus_Portal__Users] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [PartnerId] uniqueidentifier NOT NULL,
    [FirstName] nvarchar(256) NULL,
    [LastName] nvarchar(256) NULL,
    [Email] nvarchar(256) NULL,
    [IsAdmin] bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[selvetro_admin_ServiceBus_Portal__Sites] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [PartnerId] uniqueidentifier NOT NULL,
    [SiteName] nvarchar(256) NULL,
    [SbNamespace] nvarchar(256) NULL,
    [SbIssuer] nvarchar(256) NULL,
    [SbSecretKey] nvarchar(max) NULL,
    [SbEncryptedKey] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[selvetro_admin_ServiceBus_Portal__UserSites] (
    [UserId] uniqueidentifier NOT NULL,
    [SiteId] uniqueidentifier NOT NULL,
    PRIMARY KEY ([UserId], [SiteId])
)
GO

-- 032 AdminBusinessService.5 DeleteEnvironment: removes the environment and its rows in the admin tables
CREATE PROCEDURE [dbo].[sp_selvetro_admin_BizTalkEnvironment_Delete] @environmentId uniqueidentifier
AS
BEGIN
    SET NOCOUNT ON;
    BEGIN TRAN;
    DELETE FROM [dbo].[selvetro_admin_LicenseActivation] WHERE [EnvironmentId] = @environmentId;
    DELETE FROM [dbo].[selvetro_admin_EsbExceptionDb] WHERE [EnvironmentId] = @environmentId;
    DELETE FROM [dbo].[selvetro_admin_SystemProfile] WHERE [EnvironmentId] = @environmentId;
    DELETE FROM [dbo].[selvetro_admin_PollingInterval] WHERE [EnvironmentId] = @environmentId;
    DELETE FROM [dbo].[selvetro_admin_Cache] WHERE [EnvironmentId] = @environmentId;
    DELETE FROM [dbo].[selvetro_admin_ApplicationGroup] WHERE [EnvironmentId] = @environmentId;
    DELETE FROM [dbo].[selvetro_admin_DRConfiguration] WHERE [EnvironmentId] = @environmentId;
    DELETE FROM [dbo].[selvetro_admin_AzureSubscription] WHERE [EnvironmentId] = @environmentId;
    DELETE FROM [dbo].[selvetro_admin_SavedQueries] WHERE [EnvironmentId] = @environmentId;
    DELETE FROM [dbo].[selvetro_admin_UserAccessPolicy] WHERE [EnvironmentId] = @environmentId;
    DELETE FROM [dbo].[selvetro_admin_UserProfile_Dashboards] WHERE [EnvironmentId] = @environmentId;
    DELETE FROM [dbo].[selvetro_admin_GlobalProperties] WHERE [SettingKey] = N'LI-' + CONVERT(nvarchar(36), @environmentId);
    DELETE FROM [dbo].[selvetro_admin_BizTalkEnvironment] WHERE [EnvironmentId] = @environmentId;
    COMMIT;
END
GO

-- 037 HeartBeatActivityImpl (DatabaseHelper.VerifyAndPromoteHAServer): registers the server, keeps it alive,
-- and makes it the active one when no server has been active and alive within the last 5 minutes
CREATE PROCEDURE [dbo].[sp_selvetro_admin_MonitoringServerHA_VerifyPromote] @serverName nvarchar(150)
AS
BEGIN
    SET NOCOUNT ON;
    IF EXISTS (SELECT 1 FROM [dbo].[selvetro_admin_MonitoringServerHA] WHERE [RegisteredServer] = @serverName)
    BEGIN
        UPDATE [dbo].[selvetro_admin_MonitoringServerHA] SET [LastLiveTiming] = GETUTCDATE() WHERE [RegisteredServer] = @serverName;
    END
    ELSE
    BEGIN
        INSERT INTO [dbo].[selvetro_admin_MonitoringServerHA] ([Id], [RegisteredServer], [CurrentlyActive], [LastLiveTiming])
        VALUES (NEWID(), @serverName, 0, GETUTCDATE());
    END

    IF NOT EXISTS (SELECT 1 FROM [dbo].[selvetro_admin_MonitoringServerHA]
                   WHERE [CurrentlyActive] = 1 AND [LastLiveTiming] >= DATEADD(MINUTE, -5, GETUTCDATE()))
    BEGIN
        UPDATE [dbo].[selvetro_admin_MonitoringServerHA] SET [CurrentlyActive] = 0 WHERE [RegisteredServer] <> @serverName;
        UPDATE [dbo].[selvetro_admin_MonitoringServerHA] SET [CurrentlyActive] = 1 WHERE [RegisteredServer] = @serverName;
    END
END
GO

-- Unconfigured, disabled settings that code dereferences without a null check: 037 CreateMailActivityImpl.Execute
-- (GatewaySetting.proxy, every round), 032 AdminDb.GetRenreTroToDoList (SMTP and gateway fields). The default user
-- access policy, with no rights: 032 AdminDb.UpdateDefaultUserAccessPolicy only updates its row. The default
-- notification template's XSLT, which 032 AdminDb.RestoreSystemXSLTTemplate gives a template back.
INSERT INTO [dbo].[selvetro_admin_GlobalProperties] ([SettingKey], [SettingValue]) VALUES
('SMTP_SETTING', '<SMTPSetting><serverName /><port /><userName /><password /><adminEmailAddress /><isDisabled>true</isDisabled></SMTPSetting>'),
('GATEWAY_SETTING', '<GatewaySetting><url /><userKey /><secretKey /><uniqueKey /><from /><adminNumber /><useProxy>false</useProxy><proxy /><isDisabled>true</isDisabled></GatewaySetting>'),
('DEFAULT_USER_ACCESS_POLICY', '<UserAccessPolicy><profile>Default</profile></UserAccessPolicy>'),
('DEFAULT_EMAIL_TEMPLATE', '<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:output method="html"/>
<xsl:template match="/EmailNotification">
<html><body>
<h2><xsl:value-of select="normalize-space(AlarmDetail/Name)"/> (<xsl:value-of select="EnvironmentDetail/Name"/>)</h2>
<xsl:for-each select="*"><h3><xsl:value-of select="local-name()"/></h3><ul><xsl:apply-templates select="*"/></ul></xsl:for-each>
</body></html>
</xsl:template>
<xsl:template match="*">
<li><xsl:value-of select="local-name()"/><xsl:if test="not(*)">: <xsl:value-of select="."/></xsl:if><xsl:if test="*"><ul><xsl:apply-templates select="*"/></ul></xsl:if></li>
</xsl:template>
</xsl:stylesheet>')
GO

-- The default notification e-mail template (032 AdminDb.GetDefaultEmailTemplate, 037 CreateMailActivityImpl for an alarm
-- without its own): DEFAULT_EMAIL_TEMPLATE's XSLT, which lists each part of the alarm mail's XML, and an EmailFormat with
-- every member that its contract requires (the values of 040 AlertService.SetEmailFormatRequestSample).
INSERT INTO [dbo].[selvetro_admin_EmailTemplate] ([TemplateName], [Description], [TemplateContent], [EmailFormat], [IsDefault], [CreatedBy], [CreatedDate])
SELECT 'Default', 'The default notification template', [SettingValue], '<EmailFormat><fromDisplayName>RenreTro System</fromDisplayName><fromEmailAddress>no-reply@system.com</fromEmailAddress><subjectPrefix>RenreTro Monitoring -</subjectPrefix><logoText>RenreTro</logoText>
<footerLine1>If you do not want this notification anymore, please access RenreTro, go to Alert Settings and change your settings.</footerLine1><footerLine2>This email is autogenerated by RenreTro.</footerLine2>
<logoBackgroundColor>#00526C</logoBackgroundColor><logoFontColor>#FFFFFF</logoFontColor><bodyBackgroundColor>#086983</bodyBackgroundColor><bodyFontColor>#34627D</bodyFontColor><overallBodyBG>#F9461D</overallBodyBG>
<tableHeaderBG>#f1f1f1</tableHeaderBG><tableHeaderFontColor>#8a8a8a</tableHeaderFontColor><sectionHeaderFontColor>#FFFFFF</sectionHeaderFontColor><footerBackgroundColor>#00526C</footerBackgroundColor><footerFontColor>#F2F2F2</footerFontColor></EmailFormat>',
1, 'System', GETUTCDATE()
FROM [dbo].[selvetro_admin_GlobalProperties] WHERE [SettingKey] = 'DEFAULT_EMAIL_TEMPLATE'
GO

-- Area A: alerts, alarms, monitoring, plug-ins, notifications, event log, broadcast, rules.

-- Alarms: 032 MonitoringDb.3/.7 (create, update, read), 037 DatabaseHelper (alarm evaluation)
CREATE TABLE [dbo].[selvetro_alert_Alarm] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [Name] nvarchar(256) NOT NULL,
    [CreatedByUserName] nvarchar(256) NULL,
    [DomainName] nvarchar(256) NULL,
    [Description] nvarchar(max) NULL,
    [DaysOfWeek] nvarchar(256) NULL,
    [TimesOfDay] nvarchar(256) NULL,
    [LastRun] nvarchar(256) NULL,
    [CommaSeparatedEmails] nvarchar(max) NULL,
    [CommaSeparatedSMSNumbers] nvarchar(max) NULL,
    [IsTestMode] bit NOT NULL DEFAULT 0,
    [IsAlertASAP] bit NOT NULL DEFAULT 0,
    [AlertASAPWaitDurationInMinutes] int NOT NULL DEFAULT 0,
    [AlertASAPErrorDetectionTime] datetime NULL,
    [AlertASAPErrorDetectionCount] int NULL,
    [IsContinuousErrorRestricted] bit NOT NULL DEFAULT 0,
    [ContinuousErrorMaxCount] int NOT NULL DEFAULT 0,
    [IsAlertOnCorrection] bit NOT NULL DEFAULT 0,
    [IsAlertHPOMEnabled] bit NULL,
    [IsAlertRestEndpointEnabled] bit NULL,
    [IsAlertEventVwrEnabled] bit NULL,
    [EventId] nvarchar(256) NULL,
    [IsAlertDisabled] bit NOT NULL DEFAULT 0,
    [IsThresholdRestricted] bit NULL,
    [ThresholdRestrictStartTime] datetime NULL,
    [ThresholdRestrictEndTime] datetime NULL,
    [ThresholdDaysOfWeek] nvarchar(256) NULL,
    [IsAlertProcessMonitoring] bit NOT NULL DEFAULT 0,
    [IsAlertProcessMonitoringOnSuccess] bit NOT NULL DEFAULT 0,
    [EmailTemplateId] int NULL,
    [IsHighImportanceEmail] bit NULL,
    [AlertResetDurationInMinutes] int NOT NULL DEFAULT 0,
    [IsGlobalAlarm] bit NOT NULL DEFAULT 0
)
GO

-- Monitor configurations per alarm: 034 MonitoringDb, 032 MonitoringDb.*, 037 DatabaseHelper
CREATE TABLE [dbo].[selvetro_alert_Monitor] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AlarmId] uniqueidentifier NOT NULL,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [MonitorGroupType] nvarchar(256) NOT NULL,
    [MonitorGroupName] nvarchar(256) NOT NULL,
    [MonitorName] nvarchar(256) NOT NULL,
    [SerializedMonitorConfig] nvarchar(max) NULL,
    [LastModifiedByDomainName] nvarchar(256) NULL,
    [LastModifiedByUserName] nvarchar(256) NULL,
    [LastModifiedDateTime] datetime NULL,
    UNIQUE ([AlarmId], [EnvironmentId], [MonitorGroupType], [MonitorGroupName], [MonitorName])
)
GO

-- Plug-ins' auto-correct counts: 012 DatabaseManager, 032 MonitoringDb.3/.6
CREATE TABLE [dbo].[selvetro_alert_Monitor_AutoCorrection] (
    [AlarmId] uniqueidentifier NOT NULL,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [MonitorGroupType] nvarchar(256) NOT NULL,
    [MonitorGroupName] nvarchar(256) NOT NULL,
    [MonitorName] nvarchar(256) NOT NULL,
    [ArtifactName] nvarchar(256) NOT NULL DEFAULT '',
    [ArtifactAdditionalName] nvarchar(256) NOT NULL DEFAULT '',
    [AutoCorrectCount] int NOT NULL DEFAULT 0,
    [LastExecutionTime] datetime NULL
)
GO

-- Monitors of each monitor group type: 037 DatabaseHelper.GetMonitorGroupMapping (rows at the end)
CREATE TABLE [dbo].[selvetro_alert_MonitorMapping] (
    [MonitorGroupType] nvarchar(256) NOT NULL,
    [MonitorName] nvarchar(256) NOT NULL,
    PRIMARY KEY ([MonitorGroupType], [MonitorName])
)
GO

-- Results of each alarm run per monitor group: 037 DatabaseHelper.LogMonitorExecution, 032 MonitoringDb.2
CREATE TABLE [dbo].[selvetro_alert_MonitorExecution] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [ExecutionId] uniqueidentifier NOT NULL,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [AlarmId] uniqueidentifier NOT NULL,
    [MonitorGroupType] nvarchar(256) NOT NULL,
    [MonitorStatus] nvarchar(50) NULL,
    [ExecutionResult] nvarchar(max) NULL,
    [LastExecutionTime] datetime NULL
)
GO

-- Per-environment settings of the monitoring sections: 012 DatabaseManager, 032 MonitoringDb.2/.4, AdminDb.5, EnvironmentDb
CREATE TABLE [dbo].[selvetro_alert_AdditionalMonitoringSections] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [EnvironmentId] uniqueidentifier NOT NULL,
    [SettingKey] nvarchar(256) NOT NULL,
    [SettingValue] nvarchar(max) NULL,
    UNIQUE ([EnvironmentId], [SettingKey])
)
GO

-- Artifacts left out of monitoring: 034 BizTalkArtifactHelper
CREATE TABLE [dbo].[selvetro_alert_IgnoreMonitor] (
    [EnvironmentId] uniqueidentifier NOT NULL,
    [ArtifactType] nvarchar(256) NULL,
    [ArtifactName] nvarchar(256) NULL,
    [Application] nvarchar(256) NULL
)
GO

-- Maintenance windows: 032 AdminDb.4, 037 DatabaseHelper.IsEnvironmentUnderMaintenance, 031 DatabaseManager
CREATE TABLE [dbo].[selvetro_alert_Maintenance] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [EnvironmentId] uniqueidentifier NOT NULL,
    [Name] nvarchar(256) NULL,
    [DomainName] nvarchar(256) NULL,
    [UserName] nvarchar(256) NULL,
    [Comment] nvarchar(max) NULL,
    [StartDateTime] datetime NULL,
    [ExpiryDateTime] datetime NULL,
    [IsOneTimeSchedule] bit NOT NULL DEFAULT 0,
    [Summary] nvarchar(max) NULL,
    [ScheduleConfiguration] nvarchar(max) NULL,
    [IsActive] bit NOT NULL DEFAULT 1
)
GO

-- Past maintenance windows: 032 AdminDb.4, 037 DatabaseHelper
CREATE TABLE [dbo].[selvetro_historical_Alert_Maintenance] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [EnvironmentId] uniqueidentifier NOT NULL,
    [Name] nvarchar(256) NULL,
    [DomainName] nvarchar(256) NULL,
    [UserName] nvarchar(256) NULL,
    [Comment] nvarchar(max) NULL,
    [ScheduleDescription] nvarchar(max) NULL,
    [ActionType] nvarchar(256) NULL,
    [StartDateTime] datetime NULL,
    [ExpiryDateTime] datetime NULL,
    [LastUpdatedTime] datetime NULL
)
GO

-- Holiday calendar per environment: 032 MonitoringDb.4, AdminDb.6
CREATE TABLE [dbo].[selvetro_alert_BusinessHolidayCalendar] (
    [EnvironmentId] uniqueidentifier NOT NULL PRIMARY KEY,
    [CalendarId] int NULL,
    [ExcludedAlarms] nvarchar(max) NULL
)
GO

-- Sent mails: 037 DatabaseHelper.Insert/UpdateEmailHistory, 032 MonitoringDb.2/.6
CREATE TABLE [dbo].[selvetro_alert_History_Email] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AlarmId] uniqueidentifier NULL,
    [AlarmName] nvarchar(140) NULL,
    [EnvironmentId] uniqueidentifier NULL,
    [EmailFileName] nvarchar(50) NULL,
    [EmailAddress] nvarchar(256) NULL,
    [EmailSubject] nvarchar(256) NULL,
    [EmailBody] nvarchar(max) NULL,
    [CreatedDateTime] datetime NULL,
    [SentDateTime] datetime NULL,
    [IsTransmitted] bit NULL
)
GO

-- SMS queue and history (IsTransmitted NULL = not sent yet): 037 DatabaseHelper, 032 MonitoringDb.2
CREATE TABLE [dbo].[selvetro_alert_History_SMS] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AlarmId] uniqueidentifier NULL,
    [AlarmName] nvarchar(256) NULL,
    [EnvironmentId] uniqueidentifier NULL,
    [MessageText] nvarchar(140) NULL,
    [ToNumber] nvarchar(20) NULL,
    [CreatedDateTime] datetime NULL,
    [SentDateTime] datetime NULL,
    [APIResponse] nvarchar(500) NULL,
    [ErrorDescription] nvarchar(500) NULL,
    [IsTransmitted] bit NULL
)
GO

-- HPOM queue and history: 037 DatabaseHelper
CREATE TABLE [dbo].[selvetro_alert_History_HPOM] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [AlarmId] uniqueidentifier NULL,
    [AlarmName] nvarchar(256) NULL,
    [IsAlarmInTestMode] bit NULL,
    [EnvironmentId] uniqueidentifier NULL,
    [MessageText] nvarchar(max) NULL,
    [MonitorStatus] nvarchar(50) NULL,
    [CreatedDateTime] datetime NULL,
    [SentDateTime] datetime NULL,
    [HPOMResponseIncidentID] nvarchar(500) NULL,
    [ErrorDescription] nvarchar(500) NULL,
    [IsTransmitted] bit NULL
)
GO

-- System alert mails: 037 DatabaseHelper.InsertSystemAlertHistory, 032 MonitoringDb.2
CREATE TABLE [dbo].[selvetro_alert_History_System] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [EnvironmentId] uniqueidentifier NULL,
    [AlertType] nvarchar(20) NULL,
    [EmailAddress] nvarchar(256) NULL,
    [EmailSubject] nvarchar(256) NULL,
    [EmailBody] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [CreatedDateTime] datetime NULL
)
GO

-- Mail attachment files to delete: 037 DatabaseHelper (data monitoring, purge)
CREATE TABLE [dbo].[selvetro_alert_AttachmentsToClear] (
    [AttachmentName] nvarchar(256) NOT NULL,
    [AddedDateTime] datetime NULL,
    [ExecutionId] uniqueidentifier NULL,
    [AttachmentImportance] nvarchar(50) NULL
)
GO

-- Mail sending errors: sp_selvetro_alert_Exception_Insert (037 DatabaseHelper.LogToDb)
CREATE TABLE [dbo].[selvetro_alert_Exception] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Reason] nvarchar(max) NULL,
    [TimeStamp] datetime NULL,
    [Message] nvarchar(max) NULL,
    [StackTrace] nvarchar(max) NULL
)
GO

-- Notification channels (plug-in DLLs): 032 MonitoringDb.5/.6, AlertServiceManagement, 037 DatabaseHelper
CREATE TABLE [dbo].[selvetro_alert_notify_GlobalNotificationChannel] (
    [ChannelId] uniqueidentifier NOT NULL PRIMARY KEY,
    [ChannelName] nvarchar(50) NULL,
    [IsEnabled] bit NOT NULL DEFAULT 0,
    [LogoUrl] nvarchar(256) NULL,
    [GlobalPropertiesSchema] nvarchar(max) NULL,
    [GlobalPropertiesValues] nvarchar(max) NULL,
    [AlarmPropertiesSchema] nvarchar(max) NULL,
    [DLLName] nvarchar(256) NULL,
    [Version] nvarchar(50) NULL,
    [DllFileStream] varbinary(max) NULL,
    [IsConfigured] bit NULL
)
GO

-- Channels of each alarm: 032 MonitoringDb.*, 037 DatabaseHelper
CREATE TABLE [dbo].[selvetro_alert_notify_AlarmNotificationChannel] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [EnvironmentId] uniqueidentifier NOT NULL,
    [AlarmId] uniqueidentifier NOT NULL,
    [NotificationChannelId] uniqueidentifier NOT NULL,
    [AlarmPropertiesValues] nvarchar(max) NULL
)
GO

-- Notification queue, one row per run and channel: 037 DatabaseHelper, 032 MonitoringDb.2
CREATE TABLE [dbo].[selvetro_alert_notify_ToBeNotified] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [ExecutionId] uniqueidentifier NOT NULL,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [AlarmId] uniqueidentifier NOT NULL,
    [ChannelId] uniqueidentifier NOT NULL,
    [NotificationRequiredType] nvarchar(50) NULL,
    [DetectionMessage] nvarchar(max) NULL,
    [CreatedDateTime] datetime NULL,
    [IsTransmitted] bit NOT NULL DEFAULT 0,
    [TransmittedTime] datetime NULL,
    [TransmissionTries] int NOT NULL DEFAULT 0,
    [ErrorDescription] nvarchar(500) NULL
)
GO

-- Monitor service jobs (PollingInterval in ms): 037 DatabaseHelper, 032 MonitoringServiceDB (rows at the end)
CREATE TABLE [dbo].[selvetro_mon_Service] (
    [InfotrackServiceType] nvarchar(256) NOT NULL PRIMARY KEY,
    [ServiceFriendlyName] nvarchar(256) NULL,
    [Description] nvarchar(max) NULL,
    [PollingInterval] int NULL,
    [IsPaused] bit NOT NULL DEFAULT 0,
    [IsRunning] bit NULL,
    [StartedTime] datetime NULL,
    [StoppedTime] datetime NULL,
    [LastExecutionTime] datetime NULL,
    [IsLastExecutionSuccess] bit NULL,
    [LastException] nvarchar(max) NULL
)
GO

-- Saved SQL queries: 032 CustomSqlDb
CREATE TABLE [dbo].[selvetro_data_CustomSQLQuery] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [EnvironmentId] uniqueidentifier NULL,
    [QueryName] nvarchar(256) NOT NULL,
    [SqlInstanceName] nvarchar(256) NULL,
    [DatabaseName] nvarchar(256) NULL,
    [SqlQuery] nvarchar(max) NULL,
    [IsGlobalQuery] bit NOT NULL DEFAULT 0,
    [AuthenticationMode] nvarchar(256) NULL,
    [UserName] nvarchar(256) NULL,
    [Password] nvarchar(max) NULL,
    [CreatedBy] nvarchar(256) NULL,
    [CreatedDate] datetime NULL
)
GO

-- Live feed / activity messages: 012 GovernanceHelper, 032/033 GovernanceAuditDb
CREATE TABLE [dbo].[selvetro_broadcast_Message] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [User] nvarchar(256) NULL,
    [EnvironmentId] uniqueidentifier NULL,
    [ApplicationName] nvarchar(256) NULL,
    [Message] nvarchar(max) NULL,
    [TimeStamp] datetime NOT NULL DEFAULT GETUTCDATE(),
    [AuditGroup] nvarchar(50) NULL
)
GO

-- Servers whose event logs are collected: 032 AdminDb, EnvironmentDb, MonitoringDb.6, AEVDb; 037 (sp_selvetro_ev_GetMonitoringServers)
CREATE TABLE [dbo].[selvetro_ev_MonitoredServers] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [EnvironmentId] uniqueidentifier NOT NULL,
    [ServerName] nvarchar(256) NOT NULL,
    [ServerType] nvarchar(256) NOT NULL,
    [IsEnabled] bit NOT NULL DEFAULT 0
)
GO

-- Collected event log entries: 037 DatabaseHelper.LogToDb (bulk copy), 032 AEVDb
CREATE TABLE [dbo].[selvetro_ev_EventLogData] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [ServerId] uniqueidentifier NULL,
    [EnvironmentId] uniqueidentifier NULL,
    [EventLog] nvarchar(256) NULL,
    [Type] nvarchar(256) NULL,
    [TimeStamp] datetime NULL,
    [Source] nvarchar(256) NULL,
    [Category] nvarchar(64) NULL,
    [EventId] nvarchar(64) NULL,
    [User] nvarchar(256) NULL,
    [Computer] nvarchar(256) NULL,
    [PhysicalServer] nvarchar(256) NULL,
    [Message] nvarchar(max) NULL,
    [RecordNumber] bigint NULL
)
GO

-- Event log filter per environment: 032 AdminDb.2/.3/.5, 037 DatabaseHelper
CREATE TABLE [dbo].[selvetro_ev_DataCollectionConfiguration] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [EnvironmentId] uniqueidentifier NOT NULL UNIQUE,
    [SerializedConfiguration] nvarchar(max) NULL
)
GO

-- Business rule policies kept by the composer: 032 BRE/BusinessRuleComposer
CREATE TABLE [dbo].[selvetro_rules_policies] (
    [EnvironmentId] uniqueidentifier NOT NULL,
    [Name] nvarchar(256) NOT NULL,
    [VersionMajor] int NOT NULL,
    [VersionMinor] int NOT NULL,
    [brl] nvarchar(max) NULL,
    PRIMARY KEY ([EnvironmentId], [Name], [VersionMajor], [VersionMinor])
)
GO

-- 037 DatabaseHelper.LogToDb(RenreTroMailBeeException): keeps the newest @maxHistoryRecords rows
CREATE PROCEDURE [dbo].[sp_selvetro_alert_Exception_Insert]
    @reason nvarchar(max) = NULL,
    @timeStamp datetime = NULL,
    @message nvarchar(max) = NULL,
    @stacktrace nvarchar(max) = NULL,
    @maxHistoryRecords int = 1000
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO [dbo].[selvetro_alert_Exception] ([Reason], [TimeStamp], [Message], [StackTrace])
    VALUES (@reason, ISNULL(@timeStamp, GETUTCDATE()), @message, @stacktrace);
    DECLARE @lastId int;
    SELECT @lastId = MAX([Id]) FROM [dbo].[selvetro_alert_Exception];
    DELETE FROM [dbo].[selvetro_alert_Exception] WHERE [Id] <= @lastId - @maxHistoryRecords;
END
GO

-- 032 MonitoringDb.2.GetLatestMonitoringData: the group results of the alarm's last run
CREATE PROCEDURE [dbo].[sp_selvetro_alert_GetLatestMonitoringData]
    @environmentId uniqueidentifier,
    @alarmId uniqueidentifier
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @lastExecutionTime datetime;
    SELECT @lastExecutionTime = MAX([LastExecutionTime]) FROM [dbo].[selvetro_alert_MonitorExecution]
    WHERE [EnvironmentId] = @environmentId AND [AlarmId] = @alarmId;
    SELECT [MonitorGroupType], [MonitorStatus], [ExecutionResult], [LastExecutionTime]
    FROM [dbo].[selvetro_alert_MonitorExecution]
    WHERE [EnvironmentId] = @environmentId AND [AlarmId] = @alarmId AND [LastExecutionTime] = @lastExecutionTime
    ORDER BY [MonitorGroupType];
END
GO

-- 037 DatabaseHelper.GetEventLogMonitoredServers: enabled servers of an environment whose event viewer monitoring is on
CREATE PROCEDURE [dbo].[sp_selvetro_ev_GetMonitoringServers]
    @environmentId uniqueidentifier
AS
BEGIN
    SET NOCOUNT ON;
    SELECT s.[Id], s.[ServerName], s.[ServerType]
    FROM [dbo].[selvetro_ev_MonitoredServers] s
    INNER JOIN [dbo].[selvetro_admin_BizTalkEnvironment] e ON e.[EnvironmentId] = s.[EnvironmentId]
    WHERE s.[EnvironmentId] = @environmentId AND s.[IsEnabled] = 1 AND e.[IsEventViewerMonitoringEnabled] = 1
    ORDER BY s.[ServerName];
END
GO

-- 032 AdminDb.EnableAdvancedEventViewer: adds or enables the server and turns the environment's event viewer monitoring on
CREATE PROCEDURE [dbo].[sp_selvetro_ev_EnableMonitoringServer]
    @environmentId uniqueidentifier,
    @serverName nvarchar(256),
    @serverType nvarchar(256)
AS
BEGIN
    SET NOCOUNT ON;
    IF EXISTS (SELECT 1 FROM [dbo].[selvetro_ev_MonitoredServers] WHERE [EnvironmentId] = @environmentId AND [ServerName] = @serverName AND [ServerType] = @serverType)
        UPDATE [dbo].[selvetro_ev_MonitoredServers] SET [IsEnabled] = 1
        WHERE [EnvironmentId] = @environmentId AND [ServerName] = @serverName AND [ServerType] = @serverType;
    ELSE
        INSERT INTO [dbo].[selvetro_ev_MonitoredServers] ([EnvironmentId], [ServerName], [ServerType], [IsEnabled])
        VALUES (@environmentId, @serverName, @serverType, 1);
    UPDATE [dbo].[selvetro_admin_BizTalkEnvironment] SET [IsEventViewerMonitoringEnabled] = 1 WHERE [EnvironmentId] = @environmentId;
END
GO

-- 032 AdminDb.DisableAdvancedEventViewer(environment, server, type)
CREATE PROCEDURE [dbo].[sp_selvetro_ev_DisableMonitoringServer]
    @environmentId uniqueidentifier,
    @serverName nvarchar(256),
    @serverType nvarchar(256)
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE [dbo].[selvetro_ev_MonitoredServers] SET [IsEnabled] = 0
    WHERE [EnvironmentId] = @environmentId AND [ServerName] = @serverName AND [ServerType] = @serverType;
END
GO

-- Jobs the monitor service starts (037 InfoTrackService.Start); pause/resume and status need the rows
INSERT INTO [dbo].[selvetro_mon_Service] ([InfotrackServiceType], [ServiceFriendlyName], [Description], [PollingInterval]) VALUES
('HeartBeatActivity', 'Heart Beat', 'Registers this monitoring server', 60000),
('ServiceBusActivity', 'Service Bus', 'Service Bus relay registration', 60000),
('CreateMailActivity', 'Alarm Evaluation', 'Runs the alarms through the monitoring plug-ins', 60000),
('EventLogActivity', 'Event Log', 'Collects event log entries', 60000),
('PurgeActivity', 'Purge', 'Purges data by the purge policies', 60000),
('BHMActivity', 'BizTalk Health Monitor', 'Runs scheduled health monitor profiles', 60000),
('SendMailActivity', 'Send Mail', 'Sends the queued mails', 60000),
('SendExternalActivity', 'External Notifications', 'Sends SMS, HPOM and notification channel messages', 60000),
('ScheduledTaskActivity', 'Scheduled Tasks', 'Process and data monitors', 60000),
('SystemAlertActivity', 'System Alerts', 'System alert mails', 60000)
GO

-- Monitor names of each monitor group type (032 AlarmMappingsHelper sections, 012 PluginNames)
INSERT INTO [dbo].[selvetro_alert_MonitorMapping] ([MonitorGroupType], [MonitorName]) VALUES
('Application', 'Orchestrations'), ('Application', 'ReceiveLocations'), ('Application', 'SendPorts'),
('Application', 'SendPortGroups'), ('Application', 'Service Instances'),
('AzureServices', 'ApiApps'), ('AzureServices', 'LogicApps'), ('AzureServices', 'AzureServiceBusTopics'),
('BizTalkEnvironment', 'HostInstances'), ('BizTalkEnvironment', 'HostThrottling'), ('BizTalkEnvironment', 'WebEndpoints'),
('BizTalkEnvironment', 'Database Query'), ('BizTalkEnvironment', 'BizTalkHealthMonitor'), ('BizTalkEnvironment', 'Database Size'),
('BizTalk', 'Disks'), ('BizTalk', 'System Resources'), ('BizTalk', 'NTService'), ('BizTalk', 'EventLogs'),
('SQLServer', 'Disks'), ('SQLServer', 'System Resources'), ('SQLServer', 'NTService'), ('SQLServer', 'EventLogs'),
('SqlServerInstance', 'SqlJobs'),
('Servers', 'BizTalkServerAvailability'), ('Servers', 'SqlServerAvailability'),
('FileLocation', 'File'), ('FileLocation', 'FTP'), ('FileLocation', 'SFTP'),
('Queues', 'MSMQ'), ('Queues', 'AzureServiceBusQueue'), ('Queues', 'IBMMQ')
GO

-- Area: governance and audit, knowledge base, scheduled tasks (process and data monitors), reports, tracking (dta), EDI.

-- 032 GovernanceAuditDb.cs, GovernanceDb.cs; 033 GovernanceDb.cs; 012 GovernanceHelper.cs
CREATE TABLE [dbo].[selvetro_governance_Application] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [DomainName] nvarchar(256) NULL,
    [UserName] nvarchar(256) NULL,
    [ApplictionName] nvarchar(256) NULL,
    [ArtifactName] nvarchar(256) NULL,
    [ArtifactType] nvarchar(256) NULL,
    [Operation] nvarchar(256) NULL,
    [ActivityDateTime] datetime NOT NULL
)
GO

-- 032 GovernanceAuditDb.cs, GovernanceDb.cs; 033 GovernanceDb.cs
CREATE TABLE [dbo].[selvetro_governance_ServiceInstance] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [DomainName] nvarchar(256) NULL,
    [UserName] nvarchar(256) NULL,
    [ServiceName] nvarchar(256) NULL,
    [ServiceClass] nvarchar(256) NULL,
    [ServiceStatus] nvarchar(256) NULL,
    [ApplicationName] nvarchar(256) NULL,
    [ServiceInstanceId] nvarchar(256) NULL,
    [Operation] nvarchar(256) NULL,
    [ActivityDateTime] datetime NOT NULL,
    [Comment] nvarchar(max) NULL
)
GO

-- 032 GovernanceAuditDb.cs, GovernanceDb.cs; 033 GovernanceDb.cs; 012 GovernanceHelper.cs
CREATE TABLE [dbo].[selvetro_governance_HostInstance] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [DomainName] nvarchar(256) NULL,
    [UserName] nvarchar(256) NULL,
    [HostName] nvarchar(256) NULL,
    [ServerName] nvarchar(256) NULL,
    [Operation] nvarchar(256) NULL,
    [ActivityDateTime] datetime NOT NULL
)
GO

-- 032 GovernanceAuditDb.cs, GovernanceDb.cs; 033 GovernanceDb.cs
CREATE TABLE [dbo].[selvetro_governance_Server] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [DomainName] nvarchar(256) NULL,
    [UserName] nvarchar(256) NULL,
    [ServerType] nvarchar(256) NULL,
    [ServerName] nvarchar(256) NULL,
    [ServiceType] nvarchar(256) NULL,
    [ServiceName] nvarchar(256) NULL,
    [Operation] nvarchar(256) NULL,
    [ActivityDateTime] datetime NOT NULL
)
GO

-- 032 GovernanceAuditDb.cs, GovernanceDb.cs
CREATE TABLE [dbo].[selvetro_governance_LogicApps] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [DomainName] nvarchar(256) NULL,
    [UserName] nvarchar(256) NULL,
    [LogicAppName] nvarchar(256) NULL,
    [ResourceGroup] nvarchar(256) NULL,
    [Subscription] nvarchar(256) NULL,
    [Operation] nvarchar(256) NULL,
    [ActivityDateTime] datetime NOT NULL
)
GO

-- 032/033 GovernanceAuditDb.cs, GovernanceDb.cs
CREATE TABLE [dbo].[selvetro_governance_rules] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [DomainName] nvarchar(256) NULL,
    [UserName] nvarchar(256) NULL,
    [PolicyName] nvarchar(256) NULL,
    [PolicyVersion] nvarchar(256) NULL,
    [Operation] nvarchar(256) NULL,
    [ActivityDateTime] datetime NOT NULL
)
GO

-- 032 GovernanceAuditDb.cs, GovernanceDb.cs
CREATE TABLE [dbo].[selvetro_governance_TrackingManager] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [DomainName] nvarchar(256) NULL,
    [UserName] nvarchar(256) NULL,
    [AuditCategory] nvarchar(256) NULL,
    [Name] nvarchar(256) NULL,
    [ArtifactName] nvarchar(256) NULL,
    [ArtifactType] nvarchar(256) NULL,
    [TrackingEvent] nvarchar(max) NULL,
    [Operation] nvarchar(256) NULL,
    [ActivityDateTime] datetime NOT NULL
)
GO

-- 032 GovernanceAuditDb.cs (ManageAuditESBException, GetESBAuditData), EsbExceptionDb.cs
CREATE TABLE [dbo].[selvetro_governance_ESBException] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [AuditUserName] nvarchar(256) NULL,
    [Application] nvarchar(256) NULL,
    [ServiceName] nvarchar(256) NULL,
    [MessageID] uniqueidentifier NULL,
    [FaultID] uniqueidentifier NULL,
    [ResubmitCode] nvarchar(256) NULL,
    [ResubmitURL] nvarchar(max) NULL,
    [ResubmitMessage] nvarchar(max) NULL,
    [ContentType] nvarchar(256) NULL,
    [MessageName] nvarchar(256) NULL,
    [MessageContent] nvarchar(max) NULL,
    [ActionName] nvarchar(256) NULL,
    [AuditDate] datetime NOT NULL,
    [ActionType] nvarchar(256) NULL,
    [Comments] nvarchar(max) NULL
)
GO

-- Product (non-BizTalk) audit: 032 GovernanceAuditDb.cs (ManageAuditData, GetAuditData), GovernanceDb.cs; 033 GovernanceDb.cs
CREATE TABLE [dbo].[selvetro_audit_History] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [DomainName] nvarchar(256) NULL,
    [UserName] nvarchar(256) NULL,
    [AuditType] nvarchar(256) NULL,
    [Operation] nvarchar(256) NULL,
    [ResourceName] nvarchar(256) NULL,
    [ResourceType] nvarchar(256) NULL,
    [ArtifactType] nvarchar(256) NULL,
    [ArtifactName] nvarchar(256) NULL,
    [Configuration] nvarchar(max) NULL,
    [Comment] nvarchar(max) NULL,
    [ActivityDateTime] datetime NOT NULL
)
GO

-- Live feed of one environment and audit group, newest first, older than @fromDateTime when paging on from @activityId
-- (032 GovernanceAuditDb.GetGovernanceAuditActivityHistoryData); rows are selvetro_broadcast_Message (alerts area)
CREATE PROCEDURE [dbo].[sp_selvetro_governance_activityhistory] @activityId uniqueidentifier = NULL, @fromDateTime datetime = NULL, @environmentId uniqueidentifier, @auditGroup nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT TOP (50) [Message], [TimeStamp] AS [AuditDateTime]
    FROM [dbo].[selvetro_broadcast_Message]
    WHERE [EnvironmentId] = @environmentId AND [AuditGroup] = @auditGroup
      AND (@activityId IS NULL OR @fromDateTime IS NULL OR [TimeStamp] < @fromDateTime)
    ORDER BY [TimeStamp] DESC;
END
GO

-- Knowledge base: 032 KnowledgebaseDb.cs
CREATE TABLE [dbo].[selvetro_kb_Article] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [Title] nvarchar(256) NULL,
    [Article] nvarchar(max) NULL,
    [LastModifiedDomain] nvarchar(256) NULL,
    [LastModifiedUser] nvarchar(256) NULL,
    [LastModifiedDateTime] datetime NULL
)
GO

CREATE TABLE [dbo].[selvetro_kb_SourceMapping] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [SourceType] nvarchar(256) NOT NULL,
    [SourceId] nvarchar(256) NOT NULL,
    [ArticleId] uniqueidentifier NOT NULL
)
GO

CREATE TABLE [dbo].[selvetro_kb_ServiceInstanceTags] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [SourceId] nvarchar(256) NOT NULL,
    [ArticleId] uniqueidentifier NOT NULL,
    [EnvironmentId] uniqueidentifier NULL,
    [ServiceName] nvarchar(256) NULL,
    [ServiceClass] nvarchar(256) NULL,
    [ServiceStatus] nvarchar(256) NULL,
    [ApplicationName] nvarchar(256) NULL,
    [HostName] nvarchar(256) NULL,
    [Adapter] nvarchar(256) NULL,
    [URI] nvarchar(max) NULL,
    [ErrorTextToken] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[selvetro_kb_EventLogTags] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [SourceId] nvarchar(256) NOT NULL,
    [ArticleId] uniqueidentifier NOT NULL,
    [EnvironmentId] uniqueidentifier NULL,
    [ComputerName] nvarchar(256) NULL,
    [Source] nvarchar(256) NULL,
    [Category] nvarchar(256) NULL,
    [LogUser] nvarchar(256) NULL,
    [LogName] nvarchar(256) NULL,
    [LogType] nvarchar(256) NULL,
    [MessageTextToken] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[selvetro_kb_ESBPortalTags] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [SourceId] nvarchar(256) NOT NULL,
    [ArticleId] uniqueidentifier NOT NULL,
    [EnvironmentId] uniqueidentifier NULL,
    [ApplicationName] nvarchar(256) NULL,
    [Category] nvarchar(256) NULL,
    [Scope] nvarchar(256) NULL,
    [ServiceName] nvarchar(256) NULL,
    [ComputerName] nvarchar(256) NULL,
    [FaultGenerator] nvarchar(256) NULL,
    [FaultSeverity] nvarchar(256) NULL,
    [FaultTextToken] nvarchar(max) NULL,
    [ErrorMessageTextToken] nvarchar(max) NULL,
    [ErrorType] nvarchar(256) NULL
)
GO

CREATE TABLE [dbo].[selvetro_kb_ThrottlingTags] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [SourceId] nvarchar(256) NOT NULL,
    [ArticleId] uniqueidentifier NOT NULL,
    [EnvironmentId] uniqueidentifier NULL,
    [HostName] nvarchar(256) NULL,
    [ComputerName] nvarchar(256) NULL
)
GO

-- Scheduled tasks: 032 SchedulerDb.cs, MonitoringDb.UserAlarmChanges.cs; 037 DatabaseHelper.cs
CREATE TABLE [dbo].[selvetro_st_Schedules] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Name] nvarchar(256) NOT NULL,
    [FreqType] int NOT NULL,
    [FreqInterval] int NOT NULL,
    [FreqSubdayType] int NOT NULL,
    [FreqSubdayInterval] int NOT NULL,
    [FreqRelativeInterval] int NOT NULL,
    [FreqRecurrenceFactor] int NOT NULL,
    [ActiveStartDate] int NOT NULL,
    [ActiveEndDate] int NOT NULL,
    [ActiveStartTime] int NOT NULL,
    [ActiveEndTime] int NOT NULL,
    [ActiveIsAllDay] bit NULL,
    [Summary] nvarchar(500) NOT NULL,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [NextRunDate] int NOT NULL,
    [NextRunTime] int NOT NULL,
    [DateCreated] datetime NULL,
    [DateModified] datetime NULL,
    [CreatedByUserName] nvarchar(256) NULL
)
GO

-- One row per due run; ExecutionStart stays NULL until the run is taken (SchedulerDb.GetAll*MonitoringActivityData)
CREATE TABLE [dbo].[selvetro_st_ScheduleActivity] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ScheduleId] int NOT NULL,
    [NextRunDate] int NOT NULL,
    [NextRunTime] int NOT NULL,
    [SubmitDate] datetime NULL,
    [ExecutionStart] datetime NULL,
    [ExecutionComplete] datetime NULL
)
GO

CREATE TABLE [dbo].[selvetro_st_ProcessMonitorTasks] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Name] nvarchar(256) NOT NULL,
    [ScheduleId] int NOT NULL,
    [AlarmId] uniqueidentifier NOT NULL,
    [MessageCount] int NOT NULL,
    [MessageOperator] int NOT NULL,
    [DateCreated] datetime NULL,
    [DateModified] datetime NULL
)
GO

CREATE TABLE [dbo].[selvetro_st_ProcessMonitorPorts] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ProcessMonitorTaskId] int NOT NULL,
    [PortName] nvarchar(256) NOT NULL,
    [PortUrl] nvarchar(256) NOT NULL,
    [PortType] int NOT NULL,
    [IsSendPortDynamic] bit NOT NULL
)
GO

CREATE TABLE [dbo].[selvetro_st_ProcessMonitorResults] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ActivityId] int NOT NULL,
    [ProcessMonitorPortId] int NULL,
    [FromDate] datetime NOT NULL,
    [ToDate] datetime NOT NULL,
    [ExpectedCount] int NOT NULL,
    [ActualCount] int NOT NULL,
    [MessageOperator] int NOT NULL,
    [PortName] nvarchar(256) NOT NULL,
    [PortUrl] nvarchar(256) NOT NULL,
    [PortType] int NOT NULL,
    [MonitorResult] nvarchar(max) NOT NULL,
    [MonitorStatus] int NOT NULL,
    [Exception] nvarchar(max) NULL,
    [DateCreated] datetime NOT NULL,
    [ExecutionId] uniqueidentifier NULL
)
GO

CREATE TABLE [dbo].[selvetro_st_DataMonitorTasks] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Name] nvarchar(256) NOT NULL,
    [ScheduleId] int NOT NULL,
    [AlarmId] uniqueidentifier NOT NULL,
    [MessageWarningCount] int NOT NULL,
    [MessageWarningOperator] int NOT NULL,
    [MessageErrorCount] int NOT NULL,
    [MessageErrorOperator] int NOT NULL,
    [QueryType] int NOT NULL,
    [QuerySubType] nvarchar(256) NOT NULL,
    [SerializedCompositeFilter] nvarchar(max) NOT NULL,
    [DateRangeColumnName] nvarchar(256) NULL,
    [SendDetailInNotification] bit NOT NULL,
    [IsActionRequired] bit NOT NULL,
    [ActionWhen] nvarchar(256) NOT NULL,
    [ActionCommand] nvarchar(max) NULL,
    [ActionCommandArguments] nvarchar(max) NULL,
    [SendPayloadInNotification] bit NULL,
    [ArchiveBeforeTerminate] bit NULL,
    [RestrictNumberOfRetries] int NULL,
    [CommaSeperatedContextProperties] nvarchar(max) NULL,
    [Age] int NULL,
    [DateCreated] datetime NULL,
    [DateModified] datetime NULL
)
GO

CREATE TABLE [dbo].[selvetro_st_DataMonitorResults] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ActivityId] int NOT NULL,
    [DataMonitorTaskId] int NOT NULL,
    [FromDate] datetime NOT NULL,
    [ToDate] datetime NOT NULL,
    [ExpectedMessageWarningCount] int NOT NULL,
    [ExpectedMessageWarningOperator] int NOT NULL,
    [ExpectedMessageErrorCount] int NOT NULL,
    [ExpectedMessageErrorOperator] int NOT NULL,
    [ActualCount] int NOT NULL,
    [QueryType] int NOT NULL,
    [QuerySubType] nvarchar(256) NOT NULL,
    [SerializedCompositeFilter] nvarchar(max) NULL,
    [DateRangeColumnName] nvarchar(256) NULL,
    [MonitorStatus] int NOT NULL,
    [MonitorResult] nvarchar(max) NOT NULL,
    [Exception] nvarchar(max) NULL,
    [IsTaskActionTaken] bit NOT NULL,
    [DateCreated] datetime NOT NULL,
    [ExecutionId] uniqueidentifier NULL
)
GO

CREATE TABLE [dbo].[selvetro_st_DataMonitorTaskActionResults] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [ActivityId] int NOT NULL,
    [DataMonitorTaskId] int NOT NULL,
    [InstanceId] nvarchar(256) NOT NULL,
    [InstanceName] nvarchar(256) NOT NULL,
    [InstanceDetail] nvarchar(max) NOT NULL,
    [ActionWhen] nvarchar(256) NOT NULL,
    [ActionCommand] nvarchar(max) NOT NULL,
    [ActionCommandArguments] nvarchar(max) NOT NULL,
    [ActionOutcome] nvarchar(256) NOT NULL,
    [Exception] nvarchar(max) NULL,
    [ArchiveFile] varbinary(max) NULL,
    [DateCreated] datetime NOT NULL
)
GO

-- Data monitor runs of one query type for the dashboard (032 SchedulerDb.GetConsoliatedDataMonitorStatusesByDateRange);
-- @alarmNames and @monitorStatus are quoted lists as the caller builds them ('a','b')
CREATE PROCEDURE [dbo].[sp_selvetro_datamonitor_results] @environmentId uniqueidentifier, @maxRecords int, @fromDateTime datetime, @toDateTime datetime, @queryType int = NULL, @alarmNames nvarchar(max) = NULL, @monitorStatus nvarchar(max) = NULL
AS
BEGIN
    SET NOCOUNT ON;
    SELECT TOP (@maxRecords) S.[Name], A.[ScheduleId], R.[ActivityId], R.[ExecutionId], R.[FromDate], R.[ToDate], R.[MonitorStatus], R.[QueryType],
        R.[ExpectedMessageWarningCount], R.[ExpectedMessageWarningOperator], R.[ExpectedMessageErrorCount], R.[ExpectedMessageErrorOperator],
        R.[ActualCount], AL.[Name] AS [AlarmName], R.[IsTaskActionTaken]
    FROM [dbo].[selvetro_st_DataMonitorResults] R
    INNER JOIN [dbo].[selvetro_st_ScheduleActivity] A ON R.[ActivityId] = A.[Id]
    INNER JOIN [dbo].[selvetro_st_Schedules] S ON A.[ScheduleId] = S.[Id]
    INNER JOIN [dbo].[selvetro_st_DataMonitorTasks] T ON R.[DataMonitorTaskId] = T.[Id]
    INNER JOIN [dbo].[selvetro_alert_Alarm] AL ON T.[AlarmId] = AL.[Id]
    WHERE S.[EnvironmentId] = @environmentId
      AND R.[FromDate] BETWEEN @fromDateTime AND @toDateTime
      AND (@queryType IS NULL OR R.[QueryType] = @queryType)
      AND (@alarmNames IS NULL OR CHARINDEX('''' + REPLACE(AL.[Name], '''', '''''') + '''', @alarmNames) > 0)
      AND (@monitorStatus IS NULL OR CHARINDEX('''' + CAST(R.[MonitorStatus] AS nvarchar(10)) + '''', @monitorStatus) > 0)
    ORDER BY R.[ToDate] DESC;
END
GO

-- Reports: 032/033 ReportingDB.cs, MigrationHelper.Reports.cs, ImportExportManagement.ReportsAndDashboards.cs; 031 ReportingActivityImpl.cs
CREATE TABLE [dbo].[selvetro_report_Schedules] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [Name] nvarchar(256) NOT NULL,
    [Description] nvarchar(max) NULL,
    [IsScheduleDisabled] bit NOT NULL,
    [ScheduleType] int NOT NULL,
    [ScheduleTime] nvarchar(256) NULL,
    [WeeklyScheduleDay] nvarchar(256) NULL,
    [MonthlyScheduleDate] int NOT NULL,
    [CommaSeparatedEmails] nvarchar(max) NULL,
    [NextRunTime] bigint NOT NULL,
    [HasExecuted] bit NOT NULL DEFAULT 0,
    UNIQUE ([EnvironmentId], [Name])
)
GO

-- ScheduleId is -1 once its schedule is deleted (ReportingDB.DeleteRPSchedule)
CREATE TABLE [dbo].[selvetro_report_Dashboards] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [Name] nvarchar(256) NOT NULL,
    [ScheduleId] int NOT NULL,
    [WidgetConfigs] nvarchar(max) NULL,
    UNIQUE ([EnvironmentId], [Name])
)
GO

-- Generated reports; ReportID is the dashboard's Id (ReportingDB.DeleteRPDashboard)
CREATE TABLE [dbo].[selvetro_report_ReportArchive] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [ReportID] int NOT NULL,
    [Report] nvarchar(max) NULL,
    [GeneratedDate] datetime NOT NULL,
    [SchedulerType] tinyint NULL
)
GO

-- Archive rows with their dashboard's name and schedule (ReportingDB.GetReportHistory); nothing writes it
CREATE VIEW [dbo].[selvetro_report_History] AS
SELECT d.[Name], d.[ScheduleId], a.[Report], a.[Id], a.[GeneratedDate], a.[ReportID], a.[EnvironmentId]
FROM [dbo].[selvetro_report_ReportArchive] a
JOIN [dbo].[selvetro_report_Dashboards] d ON d.[Id] = a.[ReportID] AND d.[EnvironmentId] = a.[EnvironmentId]
GO

-- Report mails: 031 DatabaseManager.cs (InsertEmailHistory, UpdateEmailHistory); 032 ReportingDB.GetReportNotificationHistory
CREATE TABLE [dbo].[selvetro_Report_History_Email] (
    [SchedulerName] nvarchar(256) NULL,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [DashboardName] nvarchar(150) NULL,
    [AttachmentName] nvarchar(500) NULL,
    [EmailAddress] nvarchar(256) NULL,
    [EmailSubject] nvarchar(256) NULL,
    [SchedulerType] nvarchar(50) NULL,
    [IsTransmitted] bit NOT NULL DEFAULT 0,
    [CreatedDateTime] datetime NOT NULL DEFAULT GETUTCDATE(),
    [SentDateTime] datetime NULL
)
GO

-- 031 ReportingActivityImpl.cs; 032/033 ReportingDB.cs (also written in D-perf.sql, same text)
CREATE TABLE [dbo].[selvetro_BizTalkDB_DiskUsages] (
    [DBName] nvarchar(256) NOT NULL,
    [ServerName] nvarchar(256) NOT NULL,
    [DataUsedSpaceInGB] decimal(18,2) NULL,
    [DataUnusedSpaceInGB] decimal(18,2) NULL,
    [LogUsedSpaceInGB] decimal(18,2) NULL,
    [LogUnusedSpaceInGB] decimal(18,2) NULL,
    [EntryDate] date NOT NULL DEFAULT GETUTCDATE()
)
GO

-- Bulk copied by name from ReportingDB.FetchBizTalkTablesSizes (031 ReportingActivityImpl.cs); sizes are KB text
CREATE TABLE [dbo].[selvetro_BizTalkDB_Tbl_Sizes] (
    [Name] nvarchar(250) NULL,
    [Rows] int NULL,
    [Reserved] nvarchar(50) NULL,
    [Data] nvarchar(50) NULL,
    [Index_Size] nvarchar(50) NULL,
    [Unused] nvarchar(50) NULL,
    [Delta_Date] datetime NOT NULL DEFAULT GETUTCDATE(),
    [ServerName] nvarchar(256) NULL,
    [DBName] nvarchar(256) NULL
)
GO

-- 032 ReportingDB.RemoveTopTableUsagesData: clears today's sizes before the reporting job stores them again
CREATE PROCEDURE [dbo].[sp_selvetro_BizTalkDB_Table_Sizes_Delete] @serverName nvarchar(256), @dbName nvarchar(256)
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM [dbo].[selvetro_BizTalkDB_Tbl_Sizes]
    WHERE [ServerName] = @serverName AND [DBName] = @dbName AND DATEDIFF(DAY, [Delta_Date], GETUTCDATE()) = 0;
END
GO

-- 032/033 ReportingDB.GetDatabaseTopTables: sizes on the last stored day of the range, growth since the first one
CREATE PROCEDURE [dbo].[sp_selvetro_GetTop5TablesWithGrowth] @serverName nvarchar(256), @dbName nvarchar(256), @fromDate date, @toDate date
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @first datetime, @last datetime;
    SELECT @first = MIN([Delta_Date]), @last = MAX([Delta_Date]) FROM [dbo].[selvetro_BizTalkDB_Tbl_Sizes]
    WHERE [ServerName] = @serverName AND [DBName] = @dbName AND [Delta_Date] >= @fromDate AND [Delta_Date] < DATEADD(DAY, 1, @toDate);
    SELECT TOP 5 l.[Name] AS [Table_Name], l.[Rows] AS [Row_Count],
        CAST(l.[Reserved] AS decimal(18,0)) AS [Reserved_KB], CAST(l.[Data] AS decimal(18,0)) AS [Data_KB],
        CAST(l.[Index_Size] AS decimal(18,0)) AS [Indexes_KB], CAST(l.[Unused] AS decimal(18,0)) AS [Unused_KB],
        CAST(l.[Reserved] AS decimal(18,0)) - ISNULL(CAST(f.[Reserved] AS decimal(18,0)), 0) AS [Growth],
        CASE WHEN ISNULL(CAST(f.[Reserved] AS decimal(18,0)), 0) = 0 THEN 0
             ELSE CAST((CAST(l.[Reserved] AS decimal(18,0)) - CAST(f.[Reserved] AS decimal(18,0))) * 100 / CAST(f.[Reserved] AS decimal(18,0)) AS int) END AS [GrowthPercentage]
    FROM [dbo].[selvetro_BizTalkDB_Tbl_Sizes] l
    LEFT JOIN [dbo].[selvetro_BizTalkDB_Tbl_Sizes] f ON f.[Name] = l.[Name] AND f.[ServerName] = l.[ServerName] AND f.[DBName] = l.[DBName] AND DATEDIFF(DAY, f.[Delta_Date], @first) = 0
    WHERE l.[ServerName] = @serverName AND l.[DBName] = @dbName AND DATEDIFF(DAY, l.[Delta_Date], @last) = 0
    ORDER BY [Growth] DESC;
END
GO

-- 032/033 ReportingDB.GetEventLogsDataCount: event counts of one server by source group and type (selvetro_ev_EventLogData, alerts area)
CREATE PROCEDURE [dbo].[sp_selvetro_GetEventLogDetailsForReporting] @fromDate date, @toDate date, @server nvarchar(256)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT e.[SourceCategory], e.[Type], COUNT(*) AS [Count]
    FROM (SELECT CASE WHEN [Source] = N'RenreTro Monitor' THEN N'RenreTro Monitor'
                      WHEN [Source] = N'RenreTro Analytics' THEN N'RenreTro Analytics'
                      WHEN [Source] LIKE N'%BizTalk%' THEN N'BizTalk'
                      WHEN [Source] LIKE N'%SSO%' THEN N'SSO'
                      WHEN [Source] LIKE N'%SQL%' THEN N'SQL'
                      WHEN [Source] LIKE N'%IIS%' OR [Source] LIKE N'W3SVC%' OR [Source] LIKE N'ASP.NET%' THEN N'IIS'
                      ELSE N'Other' END AS [SourceCategory], [Type]
          FROM [dbo].[selvetro_ev_EventLogData]
          WHERE [Computer] = @server AND [TimeStamp] >= @fromDate AND [TimeStamp] < DATEADD(DAY, 1, @toDate)) AS e
    GROUP BY e.[SourceCategory], e.[Type];
END
GO

-- Tracking (DTA) counters: 031 PerfDataDB.cs, TrackingFunctions.cs; 032/033 EnvironmentDb.cs
-- One row per value column of 031 TrackingQueryBuilder's queries (CounterName = column alias)
CREATE TABLE [dbo].[selvetro_dta_Counter_MasterList] (
    [CategoryName] nvarchar(256) NOT NULL,
    [InstanceType] nvarchar(256) NOT NULL,
    [CounterFriendlyName] nvarchar(256) NOT NULL,
    [CounterName] nvarchar(256) NOT NULL,
    [Description] nvarchar(max) NULL,
    PRIMARY KEY ([CategoryName], [InstanceType], [CounterFriendlyName], [CounterName])
)
GO

-- Counters chosen for an environment (032 EnvironmentDb.UpdateMonitoredDtaCounters)
CREATE TABLE [dbo].[selvetro_dta_Monitored_Environments] (
    [EnvironmentId] uniqueidentifier NOT NULL,
    [CategoryName] nvarchar(256) NOT NULL,
    [CounterFriendlyName] nvarchar(256) NOT NULL,
    [InstanceType] nvarchar(256) NOT NULL
)
GO

-- Master counters crossed with the environment's artifacts (031 TrackingFunctions.MaintainDtaCounters)
CREATE TABLE [dbo].[selvetro_dta_Counters_Expanded] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [CategoryName] nvarchar(256) NOT NULL,
    [CounterFriendlyName] nvarchar(256) NOT NULL,
    [CounterName] nvarchar(256) NOT NULL,
    [InstanceName] nvarchar(256) NULL,
    [InstanceType] nvarchar(256) NOT NULL,
    [InstanceId] nvarchar(256) NULL
)
GO

CREATE TABLE [dbo].[selvetro_dta_Counter_Data] (
    [DtaCounterExpandedId] int NOT NULL,
    [CollectedDateTime] datetime NOT NULL,
    [Value] decimal(18,4) NULL
)
GO

-- Collected values with their counter (032/033 EnvironmentDb.cs, AnalyticsQuery.cs, AnalyticsEnumerableExtenstions.cs)
CREATE VIEW [dbo].[selvetro_dta_TrackingData] AS
SELECT e.[EnvironmentId], e.[CategoryName], e.[CounterFriendlyName], e.[CounterName], e.[InstanceName], e.[InstanceType], e.[InstanceId], d.[CollectedDateTime], d.[Value]
FROM [dbo].[selvetro_dta_Counter_Data] d
JOIN [dbo].[selvetro_dta_Counters_Expanded] e ON e.[Id] = d.[DtaCounterExpandedId]
GO

-- The three DTA series (032 AnalyticsQuery.GetDTADataPointsQuery, EnvironmentDb.GetBizTalkDTAPerformance): [DateTime], [Value]
-- per @dateInterval (MINUTE, HOUR, DAY); @instanceName and @instanceType are LIKE patterns
CREATE PROCEDURE [dbo].[sp_selvetro_dta_GetMessageCount] @environmentId uniqueidentifier, @categoryName nvarchar(256), @counterFriendlyName nvarchar(256), @instanceName nvarchar(256) = N'%', @instanceType nvarchar(256) = N'%', @fromDateTime datetime, @toDateTime datetime, @dateInterval nvarchar(10) = N'HOUR'
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @minutes int = CASE @dateInterval WHEN N'MINUTE' THEN 1 WHEN N'DAY' THEN 1440 ELSE 60 END;
    SELECT b.[DateTime], CAST(SUM(b.[Value]) AS float) AS [Value]
    FROM (SELECT DATEADD(MINUTE, DATEDIFF(MINUTE, 0, [CollectedDateTime]) / @minutes * @minutes, 0) AS [DateTime], [Value]
          FROM [dbo].[selvetro_dta_TrackingData]
          WHERE [EnvironmentId] = @environmentId AND [CategoryName] = @categoryName AND [CounterFriendlyName] = @counterFriendlyName
            AND [InstanceName] LIKE @instanceName AND [InstanceType] LIKE @instanceType
            AND [CollectedDateTime] BETWEEN @fromDateTime AND @toDateTime) AS b
    GROUP BY b.[DateTime]
    ORDER BY b.[DateTime];
END
GO

-- Average = summed ExecutionTime / summed InstanceCount
CREATE PROCEDURE [dbo].[sp_selvetro_dta_GetAvgExecutionTime] @environmentId uniqueidentifier, @categoryName nvarchar(256), @counterFriendlyName nvarchar(256), @instanceName nvarchar(256) = N'%', @instanceType nvarchar(256) = N'%', @fromDateTime datetime, @toDateTime datetime, @dateInterval nvarchar(10) = N'HOUR'
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @minutes int = CASE @dateInterval WHEN N'MINUTE' THEN 1 WHEN N'DAY' THEN 1440 ELSE 60 END;
    SELECT b.[DateTime],
        CAST(CASE WHEN SUM(b.[InstanceCount]) = 0 THEN 0 ELSE SUM(b.[ExecutionTime]) / SUM(b.[InstanceCount]) END AS float) AS [Value]
    FROM (SELECT DATEADD(MINUTE, DATEDIFF(MINUTE, 0, [CollectedDateTime]) / @minutes * @minutes, 0) AS [DateTime],
                 CASE WHEN [CounterName] = N'ExecutionTime' THEN [Value] ELSE 0 END AS [ExecutionTime],
                 CASE WHEN [CounterName] = N'InstanceCount' THEN [Value] ELSE 0 END AS [InstanceCount]
          FROM [dbo].[selvetro_dta_TrackingData]
          WHERE [EnvironmentId] = @environmentId AND [CategoryName] = @categoryName AND [CounterFriendlyName] = @counterFriendlyName
            AND [InstanceName] LIKE @instanceName AND [InstanceType] LIKE @instanceType
            AND [CollectedDateTime] BETWEEN @fromDateTime AND @toDateTime) AS b
    GROUP BY b.[DateTime]
    ORDER BY b.[DateTime];
END
GO

-- Failure rate in percent = FailureCount * 100 / (FailureCount + SuccessCount)
CREATE PROCEDURE [dbo].[sp_selvetro_dta_GetFailureRate] @environmentId uniqueidentifier, @categoryName nvarchar(256), @counterFriendlyName nvarchar(256), @instanceName nvarchar(256) = N'%', @instanceType nvarchar(256) = N'%', @fromDateTime datetime, @toDateTime datetime, @dateInterval nvarchar(10) = N'HOUR'
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @minutes int = CASE @dateInterval WHEN N'MINUTE' THEN 1 WHEN N'DAY' THEN 1440 ELSE 60 END;
    SELECT b.[DateTime],
        CAST(CASE WHEN SUM(b.[FailureCount]) + SUM(b.[SuccessCount]) = 0 THEN 0
                  ELSE SUM(b.[FailureCount]) * 100 / (SUM(b.[FailureCount]) + SUM(b.[SuccessCount])) END AS float) AS [Value]
    FROM (SELECT DATEADD(MINUTE, DATEDIFF(MINUTE, 0, [CollectedDateTime]) / @minutes * @minutes, 0) AS [DateTime],
                 CASE WHEN [CounterName] = N'FailureCount' THEN [Value] ELSE 0 END AS [FailureCount],
                 CASE WHEN [CounterName] = N'SuccessCount' THEN [Value] ELSE 0 END AS [SuccessCount]
          FROM [dbo].[selvetro_dta_TrackingData]
          WHERE [EnvironmentId] = @environmentId AND [CategoryName] = @categoryName AND [CounterFriendlyName] = @counterFriendlyName
            AND [InstanceName] LIKE @instanceName AND [InstanceType] LIKE @instanceType
            AND [CollectedDateTime] BETWEEN @fromDateTime AND @toDateTime) AS b
    GROUP BY b.[DateTime]
    ORDER BY b.[DateTime];
END
GO

-- EDI host partners: 032/033 EdiDB.cs
CREATE TABLE [dbo].[selvetro_edi_HostPartners] (
    [EnvironmentId] uniqueidentifier NOT NULL,
    [PartnerName] nvarchar(256) NOT NULL,
    [Description] nvarchar(max) NULL,
    [CreatedBy] nvarchar(256) NULL,
    [CreatedDate] datetime NULL
)
GO

-- Seed: the tracking counter catalogue, read by 031 MaintainDtaCounters and 032 EnvironmentDb.GetDtaCounters and written by nothing.
-- Rows follow 031 TrackingQueryBuilder (category, instance type, counter name = value column alias).
INSERT INTO [dbo].[selvetro_dta_Counter_MasterList] ([CategoryName], [InstanceType], [CounterFriendlyName], [CounterName], [Description]) VALUES
(N'Failure Rate', N'Port', N'Port', N'FailureCount', N'Failed messages per port'),
(N'Failure Rate', N'Port', N'Port', N'SuccessCount', N'Failed messages per port'),
(N'Failure Rate', N'Schema', N'Schema', N'FailureCount', N'Failed messages per schema'),
(N'Failure Rate', N'Schema', N'Schema', N'SuccessCount', N'Failed messages per schema'),
(N'Messaging Performance', N'Port', N'Message Count', N'MessageCount', N'Messages per port'),
(N'Messaging Performance', N'Schema', N'Message Count', N'MessageCount', N'Messages per schema'),
(N'Messaging Performance', N'Adapter', N'Message Count', N'MessageCount', N'Messages per adapter'),
(N'Messaging Performance', N'Host', N'Average Execution Time', N'ExecutionTime', N'Average service instance duration per host'),
(N'Messaging Performance', N'Host', N'Average Execution Time', N'InstanceCount', N'Average service instance duration per host'),
(N'Messaging Performance', N'MsgBox', N'Average Execution Time', N'ExecutionTime', N'Average service instance duration per message box'),
(N'Messaging Performance', N'MsgBox', N'Average Execution Time', N'InstanceCount', N'Average service instance duration per message box'),
(N'Messaging Performance', N'Orchestration', N'Average Execution Time', N'ExecutionTime', N'Average orchestration duration'),
(N'Messaging Performance', N'Orchestration', N'Average Execution Time', N'InstanceCount', N'Average orchestration duration'),
(N'Messaging Performance', N'Pipeline', N'Average Execution Time', N'ExecutionTime', N'Average pipeline duration'),
(N'Messaging Performance', N'Pipeline', N'Average Execution Time', N'InstanceCount', N'Average pipeline duration');
GO

-- Area: performance and analytics, throttling, BizTalk health monitor (BHM), purge.

-- 031 Database/selvetro_analytics_service.cs, BaseActivity.cs, OnActivityExecute.cs; 032 EnvironmentDb.cs; 020 ThrottlingDBManager.cs
CREATE TABLE [dbo].[selvetro_analytics_service] (
    [Id] uniqueidentifier NOT NULL DEFAULT NEWID() PRIMARY KEY,
    [ServiceFriendlyName] nvarchar(50) NULL,
    [ServiceType] nvarchar(50) NOT NULL UNIQUE,
    [Description] nvarchar(500) NULL,
    [PollingInterval] int NOT NULL,
    [IsPaused] bit NOT NULL DEFAULT 0,
    [IsRunning] bit NULL,
    [StartedTime] datetime NULL,
    [StoppedTime] datetime NULL,
    [LastExecutionTime] datetime NULL,
    [IsLastExecutionSuccess] bit NULL,
    [LastException] ntext NULL
)
GO

-- 031 Database/selvetro_analytics_ha.cs, HeartBeatActivityImpl.cs, BaseActivity.cs; 032 EnvironmentDb.cs, AdminDb.AnalyticsDependencies.cs
CREATE TABLE [dbo].[selvetro_analytics_ha] (
    [Id] uniqueidentifier NOT NULL DEFAULT NEWID() PRIMARY KEY,
    [RegisteredServer] nvarchar(150) NOT NULL,
    [CurrentlyActive] bit NOT NULL DEFAULT 0,
    [LastLiveTiming] datetime NULL,
    [RegisteredServerLocation] nvarchar(1000) NULL
)
GO

-- 031 Database/selvetro_analytics_tracking_progress.cs
CREATE TABLE [dbo].[selvetro_analytics_tracking_progress] (
    [Id] uniqueidentifier NOT NULL,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [timeStamp] datetime NOT NULL,
    [lastEndTime] datetime NOT NULL,
    [linksFound] int NOT NULL,
    [newLinksFound] int NOT NULL,
    [Exception] nvarchar(max) NULL,
    PRIMARY KEY ([Id], [EnvironmentId])
)
GO

-- 031 Database/DataModel_analytics.cs, ArtifactTrackerActivityImpl.cs
CREATE TABLE [dbo].[selvetro_analytics_artifact_versions] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [artifactName] nvarchar(max) NOT NULL,
    [artifactType] nvarchar(max) NOT NULL,
    [artifactId] nvarchar(max) NOT NULL,
    [DateModified] datetime NOT NULL,
    [version] int NOT NULL,
    [bindingInformation] ntext NULL,
    [appName] nvarchar(256) NOT NULL
)
GO

-- 031 Database/DataModel_analytics.cs; 032 EnvironmentDb.cs (GetFlowLinks, DeleteFlow)
CREATE TABLE [dbo].[selvetro_analytics_flows] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [flowUid] uniqueidentifier NULL,
    [fromUidServiceId] uniqueidentifier NOT NULL,
    [fromAppName] nvarchar(max) NULL,
    [fromServiceType] nvarchar(max) NOT NULL,
    [fromServiceName] nvarchar(max) NOT NULL,
    [fromPortName] nvarchar(max) NOT NULL,
    [toUidServiceId] uniqueidentifier NOT NULL,
    [toAppName] nvarchar(max) NULL,
    [toServiceType] nvarchar(max) NOT NULL,
    [toServiceName] nvarchar(max) NOT NULL,
    [toPortName] nvarchar(max) NOT NULL
)
GO

-- 032 EnvironmentDb.cs (SetFlowList, ManageFlow, GetFlowUid, DeleteFlow)
CREATE TABLE [dbo].[selvetro_analytics_flows_info] (
    [EnvironmentId] uniqueidentifier NOT NULL,
    [flowUid] uniqueidentifier NOT NULL,
    [name] nvarchar(256) NULL,
    [description] nvarchar(max) NULL,
    [IsHidden] bit NOT NULL DEFAULT 0,
    PRIMARY KEY ([EnvironmentId], [flowUid])
)
GO

-- 032 EnvironmentDb.cs (IsDynamicMessagePattern, ManageDynamicMessagePattern)
CREATE TABLE [dbo].[selvetro_analytics_MessagePattern] (
    [EnvironmentId] uniqueidentifier NOT NULL PRIMARY KEY,
    [IsDynamicPattern] bit NOT NULL DEFAULT 0,
    [LastModifiedBy] nvarchar(256) NULL,
    [LastModifiedDate] datetime NULL
)
GO

-- Both ends of each flow link (031 DataModel_analytics.cs; 032 EnvironmentDb.cs GetFlowLinks, GetFlowNodes)
CREATE VIEW [dbo].[selvetro_analytics_artifacts_in_flows] AS
SELECT [EnvironmentId], [flowUid], [fromAppName] AS [AppName], [fromServiceType] AS [ServiceType], [fromUidServiceId] AS [ServiceId], [fromServiceName] AS [ServiceName], [fromPortName] AS [PortName]
FROM [dbo].[selvetro_analytics_flows]
UNION
SELECT [EnvironmentId], [flowUid], [toAppName], [toServiceType], [toUidServiceId], [toServiceName], [toPortName]
FROM [dbo].[selvetro_analytics_flows]
GO

-- Flows with their names (032 EnvironmentDb.cs GetFlowList, GetFlowLinks, GetFlowNodes)
CREATE VIEW [dbo].[selvetro_analytics_flows_list] AS
SELECT DISTINCT f.[EnvironmentId], f.[flowUid], i.[name], i.[description], CAST(ISNULL(i.[IsHidden], 0) AS bit) AS [IsHidden]
FROM [dbo].[selvetro_analytics_flows] f
LEFT JOIN [dbo].[selvetro_analytics_flows_info] i ON i.[EnvironmentId] = f.[EnvironmentId] AND i.[flowUid] = f.[flowUid]
WHERE f.[flowUid] IS NOT NULL
GO

-- Latest version of each artifact (032 EnvironmentDb.cs GetArtifactInfo)
CREATE VIEW [dbo].[selvetro_analytics_artifacts_lastversion] AS
SELECT a.[Id], a.[EnvironmentId], a.[artifactName], a.[artifactType], a.[artifactId], a.[DateModified], a.[version], a.[bindingInformation], a.[appName]
FROM [dbo].[selvetro_analytics_artifact_versions] a
WHERE a.[version] = (SELECT MAX(b.[version]) FROM [dbo].[selvetro_analytics_artifact_versions] b
                     WHERE b.[EnvironmentId] = a.[EnvironmentId] AND b.[artifactType] = a.[artifactType] AND b.[artifactId] = a.[artifactId])
GO

-- Counter master list: 031 PerfDataDB.cs (Type, CollectAvg); 037 DatabaseHelper.cs GetPerfCounters (Id, isEnabled)
CREATE TABLE [dbo].[selvetro_perf_PerfCounter] (
    [Id] uniqueidentifier NOT NULL DEFAULT NEWID() PRIMARY KEY,
    [CategoryName] nvarchar(256) NOT NULL,
    [InstanceName] nvarchar(256) NULL,
    [CounterName] nvarchar(256) NOT NULL,
    [Type] nvarchar(256) NULL,
    [CollectAvg] bit NOT NULL DEFAULT 0,
    [IsEnabled] bit NOT NULL DEFAULT 1
)
GO

-- 031 PerfDataDB.cs, PerfDataActivityImplV2.cs; 032 EnvironmentDb.cs, ReportingDB.cs
CREATE TABLE [dbo].[selvetro_perf_PerfCounter_Expanded] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [ServerName] nvarchar(256) NOT NULL,
    [CategoryName] nvarchar(256) NOT NULL,
    [InstanceName] nvarchar(256) NULL,
    [CounterName] nvarchar(256) NOT NULL,
    [Type] nvarchar(256) NULL,
    [CollectAvg] bit NOT NULL DEFAULT 0,
    [IsEnabled] bit NOT NULL DEFAULT 1,
    [IsLocked] bit NOT NULL DEFAULT 0,
    [LockedReason] nvarchar(max) NULL,
    [LockedTime] datetime NULL
)
GO

-- 031 PerfDataDB.cs InsertPerfCounterData
CREATE TABLE [dbo].[selvetro_perf_PerfCounter_Data] (
    [PerfCounterExpandedId] int NOT NULL,
    [CollectedDateTime] datetime NOT NULL,
    [Value] decimal(18,4) NULL
)
GO

-- Friendly names and units: 031 PerfDataDB.cs; 032 EnvironmentDb.cs, AnalyticsQuery.cs, ReportingDB.cs
CREATE TABLE [dbo].[selvetro_perf_CounterFriendlyNames] (
    [Category] nvarchar(256) NOT NULL,
    [Counter] nvarchar(256) NOT NULL,
    [Type] nvarchar(256) NULL,
    [CategoryFriendlyName] nvarchar(256) NULL,
    [CounterFriendlyName] nvarchar(256) NULL,
    [Unit] nvarchar(50) NULL
)
GO

-- Collected values with their counter (032 EnvironmentDb.cs, AnalyticsQuery.cs, ReportingDB.cs)
CREATE VIEW [dbo].[selvetro_perf_PerformanceData] AS
SELECT e.[EnvironmentId], e.[ServerName], e.[Type], e.[CategoryName], e.[InstanceName], e.[CounterName], d.[CollectedDateTime], d.[Value]
FROM [dbo].[selvetro_perf_PerfCounter_Data] d
JOIN [dbo].[selvetro_perf_PerfCounter_Expanded] e ON e.[Id] = d.[PerfCounterExpandedId]
GO

-- 037 DatabaseHelper.cs (sp_selvetro_perf_GetMonitoringServers, GetPerfCounters)
CREATE TABLE [dbo].[selvetro_perf_MonitoredServer] (
    [Id] uniqueidentifier NOT NULL DEFAULT NEWID() PRIMARY KEY,
    [ServerName] nvarchar(256) NOT NULL,
    [IsEnabled] bit NOT NULL DEFAULT 1
)
GO

-- 037 DatabaseHelper.cs GetPerfCounters
CREATE TABLE [dbo].[selvetro_perf_PerfCounterInstance] (
    [Id] uniqueidentifier NOT NULL DEFAULT NEWID() PRIMARY KEY,
    [InstanceName] nvarchar(256) NULL
)
GO

-- 037 DatabaseHelper.cs GetPerfCounters
CREATE TABLE [dbo].[selvetro_perf_ServerCounterMapping] (
    [ServerId] uniqueidentifier NOT NULL,
    [CounterId] uniqueidentifier NOT NULL,
    [InstanceId] uniqueidentifier NOT NULL,
    PRIMARY KEY ([ServerId], [CounterId], [InstanceId])
)
GO

-- 037 DatabaseHelper.cs LogToDb (sp_selvetro_perf_perfdata_insert, SqlBulkCopy)
CREATE TABLE [dbo].[selvetro_perf_PerfData] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PerfCounterId] uniqueidentifier NOT NULL,
    [InstanceId] uniqueidentifier NULL,
    [ServerId] uniqueidentifier NOT NULL,
    [Value] float NULL,
    [CollectedTime] datetime NOT NULL
)
GO

-- Throttling: 031 Zalvofen.RenreTro.Analytics.Database.Cairo.cs, DataModel_analytics.cs, ThrottlingActivityImpl.cs;
-- 032/033 ThrottlingDb.cs; 020 ThrottlingDBManager.cs
CREATE TABLE [dbo].[selvetro_td_Throttling] (
    [Id] nvarchar(10) NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [ServerName] nvarchar(120) NOT NULL,
    [Hostname] nvarchar(120) NOT NULL,
    [State] real NOT NULL,
    [ThrottlingType] nchar(10) NOT NULL,
    [Duration] float NOT NULL,
    [Timestamp] datetime NOT NULL
)
GO

CREATE TABLE [dbo].[selvetro_td_ThrottlingDataCollectionError] (
    [ThrottlingId] nvarchar(50) NULL,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [ServerName] nvarchar(256) NOT NULL,
    [Hostname] nvarchar(256) NULL,
    [ErrorText] ntext NULL,
    [ErrorCode] nchar(10) NOT NULL,
    [ThrottlingType] nchar(10) NULL,
    [Category] nvarchar(256) NULL,
    [Counter] nvarchar(256) NULL,
    [Timestamp] datetime NOT NULL
)
GO

CREATE TABLE [dbo].[selvetro_td_RateThrottling] (
    [ThrottlingId] nvarchar(10) NOT NULL,
    [IncomingRate] int NOT NULL,
    [OutgoingRate] int NOT NULL,
    [Timestamp] datetime NOT NULL,
    [RateOverdrive] int NOT NULL
)
GO

CREATE TABLE [dbo].[selvetro_td_ProcessMemoryThrottling] (
    [ThrottlingId] nvarchar(10) NOT NULL,
    [ProcessMemoryUsageInMB] int NOT NULL,
    [ProcessMemoryUsageThresholdInMB] int NOT NULL,
    [Timestamp] datetime NOT NULL
)
GO

CREATE TABLE [dbo].[selvetro_td_SystemMemoryThrottling] (
    [ThrottlingId] nvarchar(10) NOT NULL,
    [PhysicalMemoryUsage] int NOT NULL,
    [PhysicalMemoryUsageThresholdInMB] int NOT NULL,
    [Timestamp] datetime NOT NULL
)
GO

CREATE TABLE [dbo].[selvetro_td_DatabaseSizeThrottling] (
    [ThrottlingId] nvarchar(10) NOT NULL,
    [SpoolSize] int NULL,
    [TrackingDataSize] int NULL,
    [HostQueueLength] int NULL,
    [HostQueueSuspendedMsgsLength] int NULL,
    [DatabaseSize] int NULL,
    [Timestamp] datetime NOT NULL
)
GO

CREATE TABLE [dbo].[selvetro_td_DatabaseSessionThrottling] (
    [ThrottlingId] nvarchar(10) NOT NULL,
    [DatabaseSession] int NOT NULL,
    [Timestamp] datetime NOT NULL
)
GO

CREATE TABLE [dbo].[selvetro_td_ThreadCountThrottling] (
    [ThrottlingId] nvarchar(10) NOT NULL,
    [ThreadCount] int NOT NULL,
    [ThreadCountThreshold] int NOT NULL,
    [Timestamp] datetime NOT NULL
)
GO

CREATE TABLE [dbo].[selvetro_td_UnprocessedMessage] (
    [ThrottlingId] nvarchar(10) NOT NULL,
    [InProcessMessageCount] int NOT NULL,
    [InProcessMessageCountThreshold] int NOT NULL,
    [Timestamp] datetime NOT NULL
)
GO

-- BHM: 032 BHMDb.cs; 037 DatabaseHelper.cs (BHM region); 016 Helper.cs
CREATE TABLE [dbo].[selvetro_bhm_Profiles] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [ProfileFileName] nvarchar(256) NULL,
    [ProfileName] nvarchar(256) NULL,
    [ProfileConfig] nvarchar(max) NULL,
    [ProfileCollectedServerName] nvarchar(256) NULL,
    [LastModifiedDateTime] datetime NULL
)
GO

CREATE TABLE [dbo].[selvetro_bhm_Schedule] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL UNIQUE,
    [SelectedProfiles] nvarchar(max) NULL,
    [DaysOfWeek] nvarchar(256) NULL,
    [TimesOfDay] nvarchar(256) NULL,
    [LastModifiedDomain] nvarchar(256) NULL,
    [LastModifiedUser] nvarchar(256) NULL,
    [LastModifiedDateTime] datetime NULL,
    [LastRun] nvarchar(50) NULL,
    [RunNow] bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE [dbo].[selvetro_bhm_Executions] (
    [Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [EnvironmentId] uniqueidentifier NOT NULL,
    [BhmProfileId] uniqueidentifier NULL,
    [XmlContent] nvarchar(max) NULL,
    [HtmlContent] nvarchar(max) NULL,
    [QueryReportXmlContent] nvarchar(max) NULL,
    [CreatedDateTime] datetime NOT NULL,
    [ExecutionTimeInMilliSeconds] int NULL,
    [ExecutionOutput] nvarchar(max) NULL,
    [ExecutionResult] bit NOT NULL DEFAULT 0,
    [MonitoringServer] nvarchar(256) NULL
)
GO

-- 031 OnActivityExecute.cs (LINQ AnalyticsDatabaseDataContext)
CREATE PROCEDURE [dbo].[sp_selvetro_analytics_UpdateServiceStatus] @serviceType nvarchar(50), @status bit, @lastException nvarchar(max) = NULL
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE [dbo].[selvetro_analytics_service]
    SET [IsLastExecutionSuccess] = @status, [LastException] = @lastException
    WHERE [ServiceType] = @serviceType;
END
GO

-- 031 HeartBeatActivityImpl.cs: registers the server, keeps it alive, and makes it the active one
-- when no server has been active and alive within the last 5 minutes
CREATE PROCEDURE [dbo].[sp_selvetro_analytics_ha_VerifyPromote] @serverName nvarchar(150), @serverLocation nvarchar(1000) = NULL
AS
BEGIN
    SET NOCOUNT ON;
    IF EXISTS (SELECT 1 FROM [dbo].[selvetro_analytics_ha] WHERE [RegisteredServer] = @serverName)
    BEGIN
        UPDATE [dbo].[selvetro_analytics_ha] SET [LastLiveTiming] = GETUTCDATE(), [RegisteredServerLocation] = @serverLocation
        WHERE [RegisteredServer] = @serverName;
    END
    ELSE
    BEGIN
        INSERT INTO [dbo].[selvetro_analytics_ha] ([Id], [RegisteredServer], [CurrentlyActive], [LastLiveTiming], [RegisteredServerLocation])
        VALUES (NEWID(), @serverName, 0, GETUTCDATE(), @serverLocation);
    END

    IF NOT EXISTS (SELECT 1 FROM [dbo].[selvetro_analytics_ha]
                   WHERE [CurrentlyActive] = 1 AND [LastLiveTiming] >= DATEADD(MINUTE, -5, GETUTCDATE()))
    BEGIN
        UPDATE [dbo].[selvetro_analytics_ha] SET [CurrentlyActive] = 0 WHERE [RegisteredServer] <> @serverName;
        UPDATE [dbo].[selvetro_analytics_ha] SET [CurrentlyActive] = 1 WHERE [RegisteredServer] = @serverName;
    END
END
GO

-- 031 AnalyticsDatabaseDataContext.designer.cs GetLastEndTime (one unnamed DateTime column)
CREATE PROCEDURE [dbo].[GetLastEndTime]
AS
BEGIN
    SET NOCOUNT ON;
    SELECT MAX([lastEndTime]) FROM [dbo].[selvetro_analytics_tracking_progress];
END
GO

-- 037 DatabaseHelper.cs GetPerfDataMonitoredServers (reads Guid, then name)
CREATE PROCEDURE [dbo].[sp_selvetro_perf_GetMonitoringServers]
AS
BEGIN
    SET NOCOUNT ON;
    SELECT [Id], [ServerName] FROM [dbo].[selvetro_perf_MonitoredServer] WHERE [IsEnabled] = 1;
END
GO

-- 037 DatabaseHelper.cs LogToDb(PerfData): stores one value and keeps at most @maxHistoryRecords rows
CREATE PROCEDURE [dbo].[sp_selvetro_perf_perfdata_insert]
    @CounterId uniqueidentifier, @InstanceId uniqueidentifier, @ServerId uniqueidentifier,
    @Value float, @CollectedTime datetime, @maxHistoryRecords int = 500000
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO [dbo].[selvetro_perf_PerfData] ([PerfCounterId], [InstanceId], [ServerId], [Value], [CollectedTime])
    VALUES (@CounterId, @InstanceId, @ServerId, @Value, @CollectedTime);
    DECLARE @lastId int;
    SET @lastId = SCOPE_IDENTITY();
    DELETE FROM [dbo].[selvetro_perf_PerfData] WHERE [Id] <= @lastId - @maxHistoryRecords;
END
GO

-- Throttling procedures: 031 ThrottlingActivityImpl.cs through the LINQ selvetro_throttlingDataContext
-- (Zalvofen.RenreTro.Analytics.Database.Cairo.cs), which names the parameters.
CREATE PROCEDURE [dbo].[sp_selvetro_td_Throttling_Insert]
    @Id nvarchar(10), @environmentId uniqueidentifier, @serverName nvarchar(256), @hostName nvarchar(256),
    @throttlingType nchar(10), @state float, @duration float, @timeStamp datetime
AS
BEGIN
    SET NOCOUNT ON;
    -- 031 passes its own type names (Publish, Deliver); the readers (032/033 ThrottlingDb, 020) ask for 032's
    -- ThrottlingType names (Publishing, Delivery), which the column holds.
    SET @throttlingType = CASE RTRIM(@throttlingType) WHEN N'Publish' THEN N'Publishing' WHEN N'Deliver' THEN N'Delivery' ELSE RTRIM(@throttlingType) END;
    INSERT INTO [dbo].[selvetro_td_Throttling] ([Id], [EnvironmentId], [ServerName], [Hostname], [State], [ThrottlingType], [Duration], [Timestamp])
    VALUES (@Id, @environmentId, @serverName, @hostName, @state, @throttlingType, @duration, @timeStamp);
END
GO

CREATE PROCEDURE [dbo].[sp_selvetro_td_ThrottlingDataCollectionError_Insert]
    @throttlingId nvarchar(10), @environmentId uniqueidentifier, @serverName nvarchar(256), @hostName nvarchar(256),
    @errorText nvarchar(1000), @errorCode nchar(10), @throttlingType nvarchar(256), @categoryName nvarchar(256),
    @counterName nvarchar(256), @timeStamp datetime
AS
BEGIN
    SET NOCOUNT ON;
    -- As sp_selvetro_td_Throttling_Insert; no type (the warnings pass '') is NULL, which ThrottlingDb reads as NotPresent.
    SET @throttlingType = CASE RTRIM(@throttlingType) WHEN N'Publish' THEN N'Publishing' WHEN N'Deliver' THEN N'Delivery' WHEN N'' THEN NULL ELSE @throttlingType END;
    INSERT INTO [dbo].[selvetro_td_ThrottlingDataCollectionError]
        ([ThrottlingId], [EnvironmentId], [ServerName], [Hostname], [ErrorText], [ErrorCode], [ThrottlingType], [Category], [Counter], [Timestamp])
    VALUES (@throttlingId, @environmentId, @serverName, @hostName, @errorText, RTRIM(@errorCode), @throttlingType, @categoryName, @counterName, @timeStamp);
END
GO

CREATE PROCEDURE [dbo].[sp_selvetro_td_RateThrottling]
    @throttlingId nvarchar(10), @incomingRate int, @outgoingRate int, @rateOverdrive int, @timeStamp datetime
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO [dbo].[selvetro_td_RateThrottling] ([ThrottlingId], [IncomingRate], [OutgoingRate], [RateOverdrive], [Timestamp])
    VALUES (@throttlingId, @incomingRate, @outgoingRate, @rateOverdrive, @timeStamp);
END
GO

CREATE PROCEDURE [dbo].[sp_selvetro_td_ProcessMemoryThrottling]
    @throttlingId nvarchar(10), @processMemoryUsageInMB int, @processMemoryUsageThresholdInMB int, @timeStamp datetime
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO [dbo].[selvetro_td_ProcessMemoryThrottling] ([ThrottlingId], [ProcessMemoryUsageInMB], [ProcessMemoryUsageThresholdInMB], [Timestamp])
    VALUES (@throttlingId, @processMemoryUsageInMB, @processMemoryUsageThresholdInMB, @timeStamp);
END
GO

CREATE PROCEDURE [dbo].[sp_selvetro_td_SystemMemoryThrottling]
    @throttlingId nvarchar(10), @physicalMemoryUsage int, @physicalMemoryUsageThresholdInMB int, @timeStamp datetime
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO [dbo].[selvetro_td_SystemMemoryThrottling] ([ThrottlingId], [PhysicalMemoryUsage], [PhysicalMemoryUsageThresholdInMB], [Timestamp])
    VALUES (@throttlingId, @physicalMemoryUsage, @physicalMemoryUsageThresholdInMB, @timeStamp);
END
GO

CREATE PROCEDURE [dbo].[sp_selvetro_td_DatabaseSizeThrottling]
    @throttlingId nvarchar(10), @spoolSize int, @trackingDataSize int, @hostQueueLength int,
    @hostQueueSuspendedMsgsLength int, @databaseSize int, @timeStamp datetime
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO [dbo].[selvetro_td_DatabaseSizeThrottling]
        ([ThrottlingId], [SpoolSize], [TrackingDataSize], [HostQueueLength], [HostQueueSuspendedMsgsLength], [DatabaseSize], [Timestamp])
    VALUES (@throttlingId, @spoolSize, @trackingDataSize, @hostQueueLength, @hostQueueSuspendedMsgsLength, @databaseSize, @timeStamp);
END
GO

CREATE PROCEDURE [dbo].[sp_selvetro_td_DatabaseSessionThrottling]
    @throttlingId nchar(10), @databaseSession int, @timeStamp datetime
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO [dbo].[selvetro_td_DatabaseSessionThrottling] ([ThrottlingId], [DatabaseSession], [Timestamp])
    VALUES (RTRIM(@throttlingId), @databaseSession, @timeStamp);
END
GO

CREATE PROCEDURE [dbo].[sp_selvetro_td_ThreadCountThrottling]
    @throttlingId nvarchar(10), @threadCount int, @threadCountThreshold int, @timeStamp datetime
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO [dbo].[selvetro_td_ThreadCountThrottling] ([ThrottlingId], [ThreadCount], [ThreadCountThreshold], [Timestamp])
    VALUES (@throttlingId, @threadCount, @threadCountThreshold, @timeStamp);
END
GO

CREATE PROCEDURE [dbo].[sp_selvetro_td_UnprocessedMessage]
    @throttlingId nvarchar(10), @inProcessMessageCount int, @inProcessMessageCountThreshold int, @timeStamp datetime
AS
BEGIN
    SET NOCOUNT ON;
    INSERT INTO [dbo].[selvetro_td_UnprocessedMessage] ([ThrottlingId], [InProcessMessageCount], [InProcessMessageCountThreshold], [Timestamp])
    VALUES (@throttlingId, @inProcessMessageCount, @inProcessMessageCountThreshold, @timeStamp);
END
GO

-- Purge (037 PurgeDataActivityImpl.cs, DatabaseHelper.cs PurgeData) calls a procedure per module; each runs this one with
-- the module's name. The policy of each module is the selvetro_admin_PurgePolicies row that 032 AdminDb.GlobalSettingReads.cs
-- SetPurgePolicy writes (MonitoringModule = enum name, TimeLength, TimeUnit = Day/Week/Month); without one nothing goes.
CREATE PROCEDURE [dbo].[sp_selvetro_admin_PurgePolicies] @monitoringModule nvarchar(50)
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @length int, @unit nvarchar(10), @before datetime;
    SELECT @length = [TimeLength], @unit = RTRIM([TimeUnit])
    FROM [dbo].[selvetro_admin_PurgePolicies] WHERE RTRIM([MonitoringModule]) = @monitoringModule;
    IF @length IS NULL RETURN;
    IF @unit = 'Month' SET @before = DATEADD(MONTH, -@length, GETUTCDATE());
    ELSE
    BEGIN
        IF @unit = 'Week' SET @length = 7 * @length;
        SET @before = DATEADD(DAY, -@length, GETUTCDATE());
    END
    IF @monitoringModule = N'EventLog' DELETE FROM [dbo].[selvetro_ev_EventLogData] WHERE [TimeStamp] < @before;
    IF @monitoringModule = N'GovernanceAudit'
    BEGIN
        DELETE FROM [dbo].[selvetro_audit_History] WHERE [ActivityDateTime] < @before;
        DELETE FROM [dbo].[selvetro_governance_Application] WHERE [ActivityDateTime] < @before;
        DELETE FROM [dbo].[selvetro_governance_ServiceInstance] WHERE [ActivityDateTime] < @before;
        DELETE FROM [dbo].[selvetro_governance_HostInstance] WHERE [ActivityDateTime] < @before;
        DELETE FROM [dbo].[selvetro_governance_Server] WHERE [ActivityDateTime] < @before;
        DELETE FROM [dbo].[selvetro_governance_LogicApps] WHERE [ActivityDateTime] < @before;
        DELETE FROM [dbo].[selvetro_governance_rules] WHERE [ActivityDateTime] < @before;
        DELETE FROM [dbo].[selvetro_governance_TrackingManager] WHERE [ActivityDateTime] < @before;
        DELETE FROM [dbo].[selvetro_governance_ESBException] WHERE [AuditDate] < @before;
    END
    IF @monitoringModule = N'BizTalkHealthMonitor' DELETE FROM [dbo].[selvetro_bhm_Executions] WHERE [CreatedDateTime] < @before;
    IF @monitoringModule = N'AlertNotification'
    BEGIN
        DELETE FROM [dbo].[selvetro_alert_History_Email] WHERE [CreatedDateTime] < @before;
        DELETE FROM [dbo].[selvetro_alert_History_SMS] WHERE [CreatedDateTime] < @before;
        DELETE FROM [dbo].[selvetro_alert_History_System] WHERE [CreatedDateTime] < @before;
        DELETE FROM [dbo].[selvetro_alert_History_HPOM] WHERE [CreatedDateTime] < @before;
        DELETE FROM [dbo].[selvetro_alert_notify_ToBeNotified] WHERE [CreatedDateTime] < @before;
    END
    IF @monitoringModule = N'Throttling'
    BEGIN
        DELETE FROM [dbo].[selvetro_td_RateThrottling] WHERE [Timestamp] < @before;
        DELETE FROM [dbo].[selvetro_td_ProcessMemoryThrottling] WHERE [Timestamp] < @before;
        DELETE FROM [dbo].[selvetro_td_SystemMemoryThrottling] WHERE [Timestamp] < @before;
        DELETE FROM [dbo].[selvetro_td_DatabaseSizeThrottling] WHERE [Timestamp] < @before;
        DELETE FROM [dbo].[selvetro_td_DatabaseSessionThrottling] WHERE [Timestamp] < @before;
        DELETE FROM [dbo].[selvetro_td_ThreadCountThrottling] WHERE [Timestamp] < @before;
        DELETE FROM [dbo].[selvetro_td_UnprocessedMessage] WHERE [Timestamp] < @before;
        DELETE FROM [dbo].[selvetro_td_ThrottlingDataCollectionError] WHERE [Timestamp] < @before;
        DELETE FROM [dbo].[selvetro_td_Throttling] WHERE [Timestamp] < @before;
    END
    -- Monitor executions (037 DatabaseHelper.cs LogMonitorExecution) are what the monitoring dashboard and state log show
    IF @monitoringModule IN (N'MonitoringDashboard', N'MonitoringLogState') DELETE FROM [dbo].[selvetro_alert_MonitorExecution] WHERE [LastExecutionTime] < @before;
    -- Auto-correction counts per artifact (012 DatabaseManager.cs) that the thresholds are checked against
    IF @monitoringModule = N'MonitoringLogThreshold' DELETE FROM [dbo].[selvetro_alert_Monitor_AutoCorrection] WHERE [LastExecutionTime] < @before;
    IF @monitoringModule = N'ProcessMonitoring'
    BEGIN
        DELETE FROM [dbo].[selvetro_st_ProcessMonitorResults] WHERE [DateCreated] < @before;
        DELETE FROM [dbo].[selvetro_st_DataMonitorTaskActionResults] WHERE [DateCreated] < @before;
        DELETE FROM [dbo].[selvetro_st_DataMonitorResults] WHERE [DateCreated] < @before;
    END
    IF @monitoringModule = N'PerformanceAnalyzer'
    BEGIN
        DELETE FROM [dbo].[selvetro_perf_PerfCounter_Data] WHERE [CollectedDateTime] < @before;
        DELETE FROM [dbo].[selvetro_perf_PerfData] WHERE [CollectedTime] < @before;
    END
    IF @monitoringModule = N'LiveFeed' DELETE FROM [dbo].[selvetro_broadcast_Message] WHERE [TimeStamp] < @before;
    IF @monitoringModule = N'TrackingData'
    BEGIN
        DELETE FROM [dbo].[selvetro_dta_Counter_Data] WHERE [CollectedDateTime] < @before;
        DELETE FROM [dbo].[selvetro_analytics_tracking_progress] WHERE [timeStamp] < @before;
    END
    IF @monitoringModule = N'DBCache' DELETE FROM [dbo].[selvetro_admin_Cache] WHERE [CacheExpiration] < @before;
    IF @monitoringModule = N'BizTalkReporting'
    BEGIN
        DELETE FROM [dbo].[selvetro_BizTalkDB_DiskUsages] WHERE [EntryDate] < @before;
        DELETE FROM [dbo].[selvetro_BizTalkDB_Tbl_Sizes] WHERE [Delta_Date] < @before;
        DELETE FROM [dbo].[selvetro_report_ReportArchive] WHERE [GeneratedDate] < @before;
    END
END
GO

CREATE PROCEDURE [dbo].[sp_selvetro_admin_PurgePolicies_EventLog] AS EXEC [dbo].[sp_selvetro_admin_PurgePolicies] N'EventLog'
GO

CREATE PROCEDURE [dbo].[sp_selvetro_admin_PurgePolicies_GovernanceAudit] AS EXEC [dbo].[sp_selvetro_admin_PurgePolicies] N'GovernanceAudit'
GO

CREATE PROCEDURE [dbo].[sp_selvetro_admin_PurgePolicies_BHMReports] AS EXEC [dbo].[sp_selvetro_admin_PurgePolicies] N'BizTalkHealthMonitor'
GO

CREATE PROCEDURE [dbo].[sp_selvetro_admin_PurgePolicies_AlertNotification] AS EXEC [dbo].[sp_selvetro_admin_PurgePolicies] N'AlertNotification'
GO

CREATE PROCEDURE [dbo].[sp_selvetro_admin_PurgePolicies_Throttling] AS EXEC [dbo].[sp_selvetro_admin_PurgePolicies] N'Throttling'
GO

CREATE PROCEDURE [dbo].[sp_selvetro_admin_PurgePolicies_MonitoringDashboard] AS EXEC [dbo].[sp_selvetro_admin_PurgePolicies] N'MonitoringDashboard'
GO

CREATE PROCEDURE [dbo].[sp_selvetro_admin_PurgePolicies_MonitoringLogState] AS EXEC [dbo].[sp_selvetro_admin_PurgePolicies] N'MonitoringLogState'
GO

CREATE PROCEDURE [dbo].[sp_selvetro_admin_PurgePolicies_MonitoringLogThreshold] AS EXEC [dbo].[sp_selvetro_admin_PurgePolicies] N'MonitoringLogThreshold'
GO

CREATE PROCEDURE [dbo].[sp_selvetro_admin_PurgePolicies_ProcessMonitoring] AS EXEC [dbo].[sp_selvetro_admin_PurgePolicies] N'ProcessMonitoring'
GO

CREATE PROCEDURE [dbo].[sp_selvetro_admin_PurgePolicies_PerformanceAnalyzer] AS EXEC [dbo].[sp_selvetro_admin_PurgePolicies] N'PerformanceAnalyzer'
GO

CREATE PROCEDURE [dbo].[sp_selvetro_admin_PurgePolicies_LiveFeed] AS EXEC [dbo].[sp_selvetro_admin_PurgePolicies] N'LiveFeed'
GO

CREATE PROCEDURE [dbo].[sp_selvetro_admin_PurgePolicies_TrackingData] AS EXEC [dbo].[sp_selvetro_admin_PurgePolicies] N'TrackingData'
GO

CREATE PROCEDURE [dbo].[sp_selvetro_admin_PurgePolicies_DBCache] AS EXEC [dbo].[sp_selvetro_admin_PurgePolicies] N'DBCache'
GO

CREATE PROCEDURE [dbo].[sp_selvetro_admin_PurgePolicies_BizTalkReporting] AS EXEC [dbo].[sp_selvetro_admin_PurgePolicies] N'BizTalkReporting'
GO

-- Seed: each analytics job started by 031 AnalyticsService.cs needs its row (BaseActivity.StartActivity uses First()).
-- PollingInterval in milliseconds, as Constants.ACTIVITY_DEFAULT_POLLING_TIME.
INSERT INTO [dbo].[selvetro_analytics_service] ([ServiceFriendlyName], [ServiceType], [Description], [PollingInterval]) VALUES
(N'Heart Beat', N'HeartBeatActivity', N'Registers this server for high availability', 60000),
(N'Performance Data', N'PerfDataActivity', N'Collects performance counters', 60000),
(N'Mapping', N'MappingActivity', N'Maps message flows', 60000),
(N'Artifact Tracker', N'ArtifactTrackerActivity', N'Keeps versions of artifact bindings', 60000),
(N'Throttling', N'ThrottlingActivity', N'Collects host throttling data', 60000),
(N'New Relic', N'NewRelic', N'Sends performance data to New Relic', 60000),
(N'Tracking Data', N'TrackingDataActivity', N'Collects tracking data counters', 60000),
(N'Reporting', N'ReportingActivity', N'Runs scheduled reports', 60000),
(N'AppDynamics', N'AppDynamics', N'Sends performance data to AppDynamics', 60000),
(N'Dynatrace', N'DynaTrace', N'Sends performance data to Dynatrace', 60000)
GO
