namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserAccessPolicy", Namespace="http://www.zalvofen.example/renretro/schemas/entity/common/1.0")]
    public class UserAccessPolicy : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private UserAccessPolicyProfileType profileField;

        private uapApplicationList applicationListField;

        private string maxMatchesListField;

        private bool canViewSupportLinkField;

        private ApplicationUserAccessPolicyRuleMethod applicationRuleMethodField;

        private string serializedApplicationRuleConfigField;

        private bool canOperateHostInstancesField;

        private bool canOperateApplicationsField;

        private bool canOperateServiceInstancesField;

        private uapDashboard adminDashboardAdvancedPolicyField;

        private uapDashboard analyticsDashboardAdvancedPolicyField;

        private bool canAccessApiDocumentationField;

        private bool canAccessMonitoringSectionField;

        private bool canAccessMonitoringDashboardField;

        private bool canCreateMapMonitoringAlarmsField;

        private bool canImportExportAlarmsField;

        private bool canSetAutoCorrectionField;

        private bool canAccessDataMonitoringField;

        private bool canAccessDataMonitoringDashboardField;

        private bool canViewAlertHistoryField;

        private bool canUseNotificationChannelsField;

        private bool canSetOperationAutomationField;

        private bool canAccessAzureMonitoringField;

        private bool canAccessOperationSectionField;

        private bool canSearchArtifactsField;

        private bool canAccessAuditDataField;

        private bool canAccessUserAccessPolocyField;

        private bool canViewMessageDetailsField;

        private bool canAccessBackupDRVisualizerField;

        private bool canAccessMBVField;

        private bool canAccessSqlInstanceField;

        private bool canAccessHostsField;

        private bool canAccessHostInstancesField;

        private bool canAccessMessageBoxField;

        private bool canAccessAdaptersField;

        private bool canAccessBizTalkServersField;

        private bool canAccessSQLServersField;

        private bool canAccessTrackingManagerField;

        private bool canAccessTopologyField;

        private bool canAccessPlatformSettingsField;

        private bool canManageTrackingField;

        private bool canManageBizTalkNTServicesField;

        private bool canManageSQLNTServicesField;

        private bool canManageSQLJobsField;

        private bool canAccessGlobalQueryField;

        private bool canViewTrackingDataField;

        private bool canAccessAEVField;

        private bool canAccessCusomSQLQueryField;

        private CustomSQLAdvancedUserAccessPolicy customSQLAdvancedUserAccessPolicyField;

        private bool canAccessAllCustomSQLQueryField;

        private bool canAccessKnowledgebaseField;

        private bool canEditKnowledgebaseField;

        private bool canAccessBAMField;

        private bool canAccessESBPortalField;

        private bool canResubmitESBMessageField;

        private bool canDeleteESBMessageField;

        private bool canAccessRuleEngineField;

        private bool canAccessRulesEditorField;

        private bool canCreateEditRulesField;

        private bool canPublishDeployRulesField;

        private bool canViewEDIDataField;

        private bool canManageEDIPartiesAgreementsField;

        private uapPartiesList partiesListField;

        private bool canAccessAllPartiesField;

        private bool canViewLiveFeedField;

        private bool canAccessAzureOperationsField;

        private bool canManageLogicAppsField;

        private bool canAccessAnalyticSectionField;

        private bool canAccessAnalyticMessageFlowField;

        private bool canAccessThrottlingAnalyserField;

        private bool canAccessAnalyticNewRelicField;

        private bool canAccessBizTalkReportsField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserAccessPolicyProfileType profile {
            get {
                return this.profileField;
            }
            set {
                this.profileField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public uapApplicationList applicationList {
            get {
                return this.applicationListField;
            }
            set {
                this.applicationListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string maxMatchesList {
            get {
                return this.maxMatchesListField;
            }
            set {
                this.maxMatchesListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool canViewSupportLink {
            get {
                return this.canViewSupportLinkField;
            }
            set {
                this.canViewSupportLinkField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public ApplicationUserAccessPolicyRuleMethod applicationRuleMethod {
            get {
                return this.applicationRuleMethodField;
            }
            set {
                this.applicationRuleMethodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string serializedApplicationRuleConfig {
            get {
                return this.serializedApplicationRuleConfigField;
            }
            set {
                this.serializedApplicationRuleConfigField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public bool canOperateHostInstances {
            get {
                return this.canOperateHostInstancesField;
            }
            set {
                this.canOperateHostInstancesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public bool canOperateApplications {
            get {
                return this.canOperateApplicationsField;
            }
            set {
                this.canOperateApplicationsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public bool canOperateServiceInstances {
            get {
                return this.canOperateServiceInstancesField;
            }
            set {
                this.canOperateServiceInstancesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public uapDashboard adminDashboardAdvancedPolicy {
            get {
                return this.adminDashboardAdvancedPolicyField;
            }
            set {
                this.adminDashboardAdvancedPolicyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public uapDashboard analyticsDashboardAdvancedPolicy {
            get {
                return this.analyticsDashboardAdvancedPolicyField;
            }
            set {
                this.analyticsDashboardAdvancedPolicyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public bool canAccessApiDocumentation {
            get {
                return this.canAccessApiDocumentationField;
            }
            set {
                this.canAccessApiDocumentationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public bool canAccessMonitoringSection {
            get {
                return this.canAccessMonitoringSectionField;
            }
            set {
                this.canAccessMonitoringSectionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public bool canAccessMonitoringDashboard {
            get {
                return this.canAccessMonitoringDashboardField;
            }
            set {
                this.canAccessMonitoringDashboardField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=14)]
        public bool canCreateMapMonitoringAlarms {
            get {
                return this.canCreateMapMonitoringAlarmsField;
            }
            set {
                this.canCreateMapMonitoringAlarmsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=15)]
        public bool canImportExportAlarms {
            get {
                return this.canImportExportAlarmsField;
            }
            set {
                this.canImportExportAlarmsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=16)]
        public bool canSetAutoCorrection {
            get {
                return this.canSetAutoCorrectionField;
            }
            set {
                this.canSetAutoCorrectionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=17)]
        public bool canAccessDataMonitoring {
            get {
                return this.canAccessDataMonitoringField;
            }
            set {
                this.canAccessDataMonitoringField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=18)]
        public bool canAccessDataMonitoringDashboard {
            get {
                return this.canAccessDataMonitoringDashboardField;
            }
            set {
                this.canAccessDataMonitoringDashboardField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=19)]
        public bool canViewAlertHistory {
            get {
                return this.canViewAlertHistoryField;
            }
            set {
                this.canViewAlertHistoryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=20)]
        public bool canUseNotificationChannels {
            get {
                return this.canUseNotificationChannelsField;
            }
            set {
                this.canUseNotificationChannelsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=21)]
        public bool canSetOperationAutomation {
            get {
                return this.canSetOperationAutomationField;
            }
            set {
                this.canSetOperationAutomationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=22)]
        public bool canAccessAzureMonitoring {
            get {
                return this.canAccessAzureMonitoringField;
            }
            set {
                this.canAccessAzureMonitoringField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=23)]
        public bool canAccessOperationSection {
            get {
                return this.canAccessOperationSectionField;
            }
            set {
                this.canAccessOperationSectionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=24)]
        public bool canSearchArtifacts {
            get {
                return this.canSearchArtifactsField;
            }
            set {
                this.canSearchArtifactsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=25)]
        public bool canAccessAuditData {
            get {
                return this.canAccessAuditDataField;
            }
            set {
                this.canAccessAuditDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=26)]
        public bool canAccessUserAccessPolocy {
            get {
                return this.canAccessUserAccessPolocyField;
            }
            set {
                this.canAccessUserAccessPolocyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=27)]
        public bool canViewMessageDetails {
            get {
                return this.canViewMessageDetailsField;
            }
            set {
                this.canViewMessageDetailsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=28)]
        public bool canAccessBackupDRVisualizer {
            get {
                return this.canAccessBackupDRVisualizerField;
            }
            set {
                this.canAccessBackupDRVisualizerField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=29)]
        public bool canAccessMBV {
            get {
                return this.canAccessMBVField;
            }
            set {
                this.canAccessMBVField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=30)]
        public bool canAccessSqlInstance {
            get {
                return this.canAccessSqlInstanceField;
            }
            set {
                this.canAccessSqlInstanceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=31)]
        public bool canAccessHosts {
            get {
                return this.canAccessHostsField;
            }
            set {
                this.canAccessHostsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=32)]
        public bool canAccessHostInstances {
            get {
                return this.canAccessHostInstancesField;
            }
            set {
                this.canAccessHostInstancesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=33)]
        public bool canAccessMessageBox {
            get {
                return this.canAccessMessageBoxField;
            }
            set {
                this.canAccessMessageBoxField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=34)]
        public bool canAccessAdapters {
            get {
                return this.canAccessAdaptersField;
            }
            set {
                this.canAccessAdaptersField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=35)]
        public bool canAccessBizTalkServers {
            get {
                return this.canAccessBizTalkServersField;
            }
            set {
                this.canAccessBizTalkServersField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=36)]
        public bool canAccessSQLServers {
            get {
                return this.canAccessSQLServersField;
            }
            set {
                this.canAccessSQLServersField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=37)]
        public bool canAccessTrackingManager {
            get {
                return this.canAccessTrackingManagerField;
            }
            set {
                this.canAccessTrackingManagerField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=38)]
        public bool canAccessTopology {
            get {
                return this.canAccessTopologyField;
            }
            set {
                this.canAccessTopologyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=39)]
        public bool canAccessPlatformSettings {
            get {
                return this.canAccessPlatformSettingsField;
            }
            set {
                this.canAccessPlatformSettingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=40)]
        public bool canManageTracking {
            get {
                return this.canManageTrackingField;
            }
            set {
                this.canManageTrackingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=41)]
        public bool canManageBizTalkNTServices {
            get {
                return this.canManageBizTalkNTServicesField;
            }
            set {
                this.canManageBizTalkNTServicesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=42)]
        public bool canManageSQLNTServices {
            get {
                return this.canManageSQLNTServicesField;
            }
            set {
                this.canManageSQLNTServicesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=43)]
        public bool canManageSQLJobs {
            get {
                return this.canManageSQLJobsField;
            }
            set {
                this.canManageSQLJobsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=44)]
        public bool canAccessGlobalQuery {
            get {
                return this.canAccessGlobalQueryField;
            }
            set {
                this.canAccessGlobalQueryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=45)]
        public bool canViewTrackingData {
            get {
                return this.canViewTrackingDataField;
            }
            set {
                this.canViewTrackingDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=46)]
        public bool canAccessAEV {
            get {
                return this.canAccessAEVField;
            }
            set {
                this.canAccessAEVField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=47)]
        public bool canAccessCusomSQLQuery {
            get {
                return this.canAccessCusomSQLQueryField;
            }
            set {
                this.canAccessCusomSQLQueryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=48)]
        public CustomSQLAdvancedUserAccessPolicy customSQLAdvancedUserAccessPolicy {
            get {
                return this.customSQLAdvancedUserAccessPolicyField;
            }
            set {
                this.customSQLAdvancedUserAccessPolicyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=49)]
        public bool canAccessAllCustomSQLQuery {
            get {
                return this.canAccessAllCustomSQLQueryField;
            }
            set {
                this.canAccessAllCustomSQLQueryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=50)]
        public bool canAccessKnowledgebase {
            get {
                return this.canAccessKnowledgebaseField;
            }
            set {
                this.canAccessKnowledgebaseField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=51)]
        public bool canEditKnowledgebase {
            get {
                return this.canEditKnowledgebaseField;
            }
            set {
                this.canEditKnowledgebaseField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=52)]
        public bool canAccessBAM {
            get {
                return this.canAccessBAMField;
            }
            set {
                this.canAccessBAMField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 53)]
        public bool canAccessESBPortal
        {
            get
            {
                return this.canAccessESBPortalField;
            }
            set
            {
                this.canAccessESBPortalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=54)]
        public bool canResubmitESBMessage {
            get {
                return this.canResubmitESBMessageField;
            }
            set {
                this.canResubmitESBMessageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=55)]
        public bool canDeleteESBMessage {
            get {
                return this.canDeleteESBMessageField;
            }
            set {
                this.canDeleteESBMessageField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 56)]
        public bool canAccessRuleEngine
        {
            get
            {
                return this.canAccessRuleEngineField;
            }
            set
            {
                this.canAccessRuleEngineField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 57)]
        public bool canAccessRulesEditor
        {
            get
            {
                return this.canAccessRulesEditorField;
            }
            set
            {
                this.canAccessRulesEditorField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 58)]
        public bool canCreateEditRules
        {
            get
            {
                return this.canCreateEditRulesField;
            }
            set
            {
                this.canCreateEditRulesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 59)]
        public bool canPublishDeployRules
        {
            get
            {
                return this.canPublishDeployRulesField;
            }
            set
            {
                this.canPublishDeployRulesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 60)]
        public bool canViewEDIData
        {
            get
            {
                return this.canViewEDIDataField;
            }
            set
            {
                this.canViewEDIDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 61)]
        public bool canManageEDIPartiesAgreements
        {
            get
            {
                return this.canManageEDIPartiesAgreementsField;
            }
            set
            {
                this.canManageEDIPartiesAgreementsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 62)]
        public uapPartiesList partiesList
        {
            get
            {
                return this.partiesListField;
            }
            set
            {
                this.partiesListField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 63)]
        public bool canAccessAllParties
        {
            get
            {
                return this.canAccessAllPartiesField;
            }
            set
            {
                this.canAccessAllPartiesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 64)]
        public bool canViewLiveFeed
        {
            get
            {
                return this.canViewLiveFeedField;
            }
            set
            {
                this.canViewLiveFeedField = value;
            }
        }


        [System.Runtime.Serialization.DataMemberAttribute(Order = 65)]
        public bool canAccessAzureOperations
        {
            get
            {
                return this.canAccessAzureOperationsField;
            }
            set
            {
                this.canAccessAzureOperationsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 66)]
        public bool canManageLogicApps
        {
            get
            {
                return this.canManageLogicAppsField;
            }
            set
            {
                this.canManageLogicAppsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 67)]
        public bool canAccessAnalyticSection
        {
            get
            {
                return this.canAccessAnalyticSectionField;
            }
            set
            {
                this.canAccessAnalyticSectionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 68)]
        public bool canAccessAnalyticMessageFlow
        {
            get
            {
                return this.canAccessAnalyticMessageFlowField;
            }
            set
            {
                this.canAccessAnalyticMessageFlowField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 69)]
        public bool canAccessThrottlingAnalyser
        {
            get
            {
                return this.canAccessThrottlingAnalyserField;
            }
            set
            {
                this.canAccessThrottlingAnalyserField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 70)]
        public bool canAccessAnalyticNewRelic
        {
            get
            {
                return this.canAccessAnalyticNewRelicField;
            }
            set
            {
                this.canAccessAnalyticNewRelicField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 71)]
        public bool canAccessBizTalkReports
        {
            get
            {
                return this.canAccessBizTalkReportsField;
            }
            set
            {
                this.canAccessBizTalkReportsField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="uapDashboard", Namespace="http://www.zalvofen.example/renretro/schemas/entity/common/1.0")]
    public class uapDashboard : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private dashboardList dashboardListField;

        private bool canAccessAllDashboardsField;

        private bool canManageDashboardsField;

        private bool canManageWidgetsField;

        private bool canExportDashboardField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public dashboardList dashboardList {
            get {
                return this.dashboardListField;
            }
            set {
                this.dashboardListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public bool canAccessAllDashboards {
            get {
                return this.canAccessAllDashboardsField;
            }
            set {
                this.canAccessAllDashboardsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public bool canManageDashboards {
            get {
                return this.canManageDashboardsField;
            }
            set {
                this.canManageDashboardsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public bool canManageWidgets {
            get {
                return this.canManageWidgetsField;
            }
            set {
                this.canManageWidgetsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public bool canExportDashboard {
            get {
                return this.canExportDashboardField;
            }
            set {
                this.canExportDashboardField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomSQLAdvancedUserAccessPolicy", Namespace="http://www.zalvofen.example/renretro/schemas/entity/common/1.0")]
    public class CustomSQLAdvancedUserAccessPolicy : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private uapSQLQueryList queryListField;

        private bool canAddCusomSQLQueryField;

        private bool canEditSaveCusomSQLQueryField;

        private bool canEditExecuteCusomSQLQueryField;

        private bool canDeleteCusomSQLQueryField;

        private bool canExportQueryResultsField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public uapSQLQueryList queryList {
            get {
                return this.queryListField;
            }
            set {
                this.queryListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public bool canAddCusomSQLQuery {
            get {
                return this.canAddCusomSQLQueryField;
            }
            set {
                this.canAddCusomSQLQueryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public bool canEditSaveCusomSQLQuery {
            get {
                return this.canEditSaveCusomSQLQueryField;
            }
            set {
                this.canEditSaveCusomSQLQueryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public bool canEditExecuteCusomSQLQuery {
            get {
                return this.canEditExecuteCusomSQLQueryField;
            }
            set {
                this.canEditExecuteCusomSQLQueryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public bool canDeleteCusomSQLQuery {
            get {
                return this.canDeleteCusomSQLQueryField;
            }
            set {
                this.canDeleteCusomSQLQueryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public bool canExportQueryResults {
            get {
                return this.canExportQueryResultsField;
            }
            set {
                this.canExportQueryResultsField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ApplicationGroup", Namespace="http://www.zalvofen.example/renretro/schemas/entity/common/1.0")]
    public class ApplicationGroup : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int idField;

        private string environmentIdField;
        
        private string groupNameField;

        private uapApplicationList applicationListField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string environmentId {
            get {
                return this.environmentIdField;
            }
            set {
                this.environmentIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public string groupName {
            get {
                return this.groupNameField;
            }
            set {
                this.groupNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public uapApplicationList applicationList {
            get {
                return this.applicationListField;
            }
            set {
                this.applicationListField = value;
            }
        }
    }
}
