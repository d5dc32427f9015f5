namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LicensePolicy", Namespace="http://www.vendor.example/renretro/schemas/entity/common/1.0")]
    public class LicensePolicy : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string tierDescriptionField;
        
        private long maxMonitoringArtifactsField;

        private bool canOperateHostInstancesField;
        private bool canOperateApplicationsField;
        private bool canOperateServiceInstancesField;
        private bool canAddCustomDashboardField;
        private bool canAddCustomDashboardWidgetField;
        private bool canAccessApiDocumentationField;
        private bool canAccessMonitoringSectionField;
        private bool canAccessMonitoringDashboardField;
        private bool canCreateMapMonitoringAlarmsField;
        private bool canImportExportAlarmsField;
        private bool canViewAlertHistoryField;
        private bool canAccessDataMonitoringField;
        private bool canAccessDataMonitoringDashboardField;
        private bool canSetAutoCorrectionField;
        private bool canUseNotificationChannelsField;
        private bool canSetOperationAutomationField;
        private bool canAccessMSMQMonitoringField;
        private bool canAccessAzureMonitoringField;
        private bool canAccessSFTPMonitoringField;
        private bool canAccessIBMMQMonitoringField;
        private bool canAccessFileMonitoringField;
        private bool canAccessFTPMonitoringField;
        private bool canAccessOperationSectionField;
        private bool canSearchArtifactsField;
        private bool canAccessAuditDataField;
        private bool canAccessUserAccessPolocyField;
        private bool canAccessBackupDRVisualizerField;
        private bool canAccessMBVField;
        private bool canAccessSqlInstanceField;
        private bool canAccessHostsField;
        private bool canAccessHostInstancesField;
        private bool canAccessMessageBoxField;
        private bool canAccessAdaptersField;
        private bool canAccessBizTalkServersField;
        private bool canAccessTrackingManagerField;
        private bool canAccessTopologyField;
        private bool canManageTrackingField;
        private bool canAccessGlobalQueryField;
        private bool canViewTrackingDataField;
        private bool canAccessAEVField;
        private bool canAccessCusomSQLQueryField;
        private bool canAccessKnowledgebaseField;
        private bool canAccessBAMField;
        private bool canAccessESBPortalField;
        private bool canAccessRuleEngineField;
        private bool canAccessRulesEditorField;
        private bool canViewEDIDataField;
        private bool canManageEDIPartiesAgreementsField;
        private bool canViewLiveFeedField;
        private bool canAccessAzureOperationsField;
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string tierDescription {
            get {
                return this.tierDescriptionField;
            }
            set {
                this.tierDescriptionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public long maxMonitoringArtifacts {
            get {
                return this.maxMonitoringArtifactsField;
            }
            set {
                this.maxMonitoringArtifactsField = value;
            }
        }


        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public bool canOperateHostInstances {
            get {
                return this.canOperateHostInstancesField;
            }
            set {
                this.canOperateHostInstancesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public bool canOperateApplications {
            get {
                return this.canOperateApplicationsField;
            }
            set {
                this.canOperateApplicationsField = value;
            }
        }


        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public bool canOperateServiceInstances {
            get {
                return this.canOperateServiceInstancesField;
            }
            set {
                this.canOperateServiceInstancesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public bool canAddCustomDashboard {
            get {
                return this.canAddCustomDashboardField;
            }
            set {
                this.canAddCustomDashboardField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public bool canAddCustomDashboardWidget {
            get {
                return this.canAddCustomDashboardWidgetField;
            }
            set {
                this.canAddCustomDashboardWidgetField = value;
            }
        }


        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public bool canAccessApiDocumentation {
            get {
                return this.canAccessApiDocumentationField;
            }
            set {
                this.canAccessApiDocumentationField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public bool canAccessMonitoringSection {
            get {
                return this.canAccessMonitoringSectionField;
            }
            set {
                this.canAccessMonitoringSectionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public bool canAccessMonitoringDashboard {
            get {
                return this.canAccessMonitoringDashboardField;
            }
            set {
                this.canAccessMonitoringDashboardField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public bool canCreateMapMonitoringAlarms {
            get {
                return this.canCreateMapMonitoringAlarmsField;
            }
            set {
                this.canCreateMapMonitoringAlarmsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public bool canImportExportAlarms {
            get {
                return this.canImportExportAlarmsField;
            }
            set {
                this.canImportExportAlarmsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public bool canViewAlertHistory {
            get {
                return this.canViewAlertHistoryField;
            }
            set {
                this.canViewAlertHistoryField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public bool canAccessDataMonitoring {
            get {
                return this.canAccessDataMonitoringField;
            }
            set {
                this.canAccessDataMonitoringField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public bool canAccessDataMonitoringDashboard {
            get {
                return this.canAccessDataMonitoringDashboardField;
            }
            set {
                this.canAccessDataMonitoringDashboardField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=15)]
        public bool canSetAutoCorrection {
            get {
                return this.canSetAutoCorrectionField;
            }
            set {
                this.canSetAutoCorrectionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=16)]
        public bool canUseNotificationChannels {
            get {
                return this.canUseNotificationChannelsField;
            }
            set {
                this.canUseNotificationChannelsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=17)]
        public bool canSetOperationAutomation {
            get {
                return this.canSetOperationAutomationField;
            }
            set {
                this.canSetOperationAutomationField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=18)]
        public bool canAccessMSMQMonitoring {
            get {
                return this.canAccessMSMQMonitoringField;
            }
            set {
                this.canAccessMSMQMonitoringField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=19)]
        public bool canAccessAzureMonitoring {
            get {
                return this.canAccessAzureMonitoringField;
            }
            set {
                this.canAccessAzureMonitoringField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=20)]
        public bool canAccessSFTPMonitoring {
            get {
                return this.canAccessSFTPMonitoringField;
            }
            set {
                this.canAccessSFTPMonitoringField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=21)]
        public bool canAccessIBMMQMonitoring {
            get {
                return this.canAccessIBMMQMonitoringField;
            }
            set {
                this.canAccessIBMMQMonitoringField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=22)]
        public bool canAccessFileMonitoring {
            get {
                return this.canAccessFileMonitoringField;
            }
            set {
                this.canAccessFileMonitoringField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=23)]
        public bool canAccessFTPMonitoring {
            get {
                return this.canAccessFTPMonitoringField;
            }
            set {
                this.canAccessFTPMonitoringField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=24)]
        public bool canAccessOperationSection {
            get {
                return this.canAccessOperationSectionField;
            }
            set {
                this.canAccessOperationSectionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=25)]
        public bool canSearchArtifacts {
            get {
                return this.canSearchArtifactsField;
            }
            set {
                this.canSearchArtifactsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=26)]
        public bool canAccessAuditData {
            get {
                return this.canAccessAuditDataField;
            }
            set {
                this.canAccessAuditDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=27)]
        public bool canAccessUserAccessPolocy {
            get {
                return this.canAccessUserAccessPolocyField;
            }
            set {
                this.canAccessUserAccessPolocyField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=28)]
        public bool canAccessBackupDRVisualizer {
            get {
                return this.canAccessBackupDRVisualizerField;
            }
            set {
                this.canAccessBackupDRVisualizerField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=29)]
        public bool canAccessMBV {
            get {
                return this.canAccessMBVField;
            }
            set {
                this.canAccessMBVField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=30)]
        public bool canAccessSqlInstance {
            get {
                return this.canAccessSqlInstanceField;
            }
            set {
                this.canAccessSqlInstanceField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=31)]
        public bool canAccessHosts {
            get {
                return this.canAccessHostsField;
            }
            set {
                this.canAccessHostsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=32)]
        public bool canAccessHostInstances {
            get {
                return this.canAccessHostInstancesField;
            }
            set {
                this.canAccessHostInstancesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=33)]
        public bool canAccessMessageBox {
            get {
                return this.canAccessMessageBoxField;
            }
            set {
                this.canAccessMessageBoxField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=34)]
        public bool canAccessAdapters {
            get {
                return this.canAccessAdaptersField;
            }
            set {
                this.canAccessAdaptersField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=35)]
        public bool canAccessBizTalkServers {
            get {
                return this.canAccessBizTalkServersField;
            }
            set {
                this.canAccessBizTalkServersField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=36)]
        public bool canAccessTrackingManager {
            get {
                return this.canAccessTrackingManagerField;
            }
            set {
                this.canAccessTrackingManagerField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=37)]
        public bool canAccessTopology {
            get {
                return this.canAccessTopologyField;
            }
            set {
                this.canAccessTopologyField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=38)]
        public bool canManageTracking {
            get {
                return this.canManageTrackingField;
            }
            set {
                this.canManageTrackingField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=39)]
        public bool canAccessGlobalQuery {
            get {
                return this.canAccessGlobalQueryField;
            }
            set {
                this.canAccessGlobalQueryField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=40)]
        public bool canViewTrackingData {
            get {
                return this.canViewTrackingDataField;
            }
            set {
                this.canViewTrackingDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=41)]
        public bool canAccessAEV {
            get {
                return this.canAccessAEVField;
            }
            set {
                this.canAccessAEVField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=42)]
        public bool canAccessCusomSQLQuery {
            get {
                return this.canAccessCusomSQLQueryField;
            }
            set {
                this.canAccessCusomSQLQueryField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=43)]
        public bool canAccessKnowledgebase {
            get {
                return this.canAccessKnowledgebaseField;
            }
            set {
                this.canAccessKnowledgebaseField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=44)]
        public bool canAccessBAM {
            get {
                return this.canAccessBAMField;
            }
            set {
                this.canAccessBAMField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=45)]
        public bool canAccessESBPortal {
            get {
                return this.canAccessESBPortalField;
            }
            set {
                this.canAccessESBPortalField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=46)]
        public bool canAccessRuleEngine {
            get {
                return this.canAccessRuleEngineField;
            }
            set {
                this.canAccessRuleEngineField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=47)]
        public bool canAccessRulesEditor {
            get {
                return this.canAccessRulesEditorField;
            }
            set {
                this.canAccessRulesEditorField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=48)]
        public bool canViewEDIData {
            get {
                return this.canViewEDIDataField;
            }
            set {
                this.canViewEDIDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=49)]
        public bool canManageEDIPartiesAgreements {
            get {
                return this.canManageEDIPartiesAgreementsField;
            }
            set {
                this.canManageEDIPartiesAgreementsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=50)]
        public bool canViewLiveFeed {
            get {
                return this.canViewLiveFeedField;
            }
            set {
                this.canViewLiveFeedField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=51)]
        public bool canAccessAzureOperations {
            get {
                return this.canAccessAzureOperationsField;
            }
            set {
                this.canAccessAzureOperationsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=52)]
        public bool canAccessAnalyticSection {
            get {
                return this.canAccessAnalyticSectionField;
            }
            set {
                this.canAccessAnalyticSectionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=53)]
        public bool canAccessAnalyticMessageFlow {
            get {
                return this.canAccessAnalyticMessageFlowField;
            }
            set {
                this.canAccessAnalyticMessageFlowField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=54)]
        public bool canAccessThrottlingAnalyser {
            get {
                return this.canAccessThrottlingAnalyserField;
            }
            set {
                this.canAccessThrottlingAnalyserField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=55)]
        public bool canAccessAnalyticNewRelic {
            get {
                return this.canAccessAnalyticNewRelicField;
            }
            set {
                this.canAccessAnalyticNewRelicField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=56)]
        public bool canAccessBizTalkReports {
            get {
                return this.canAccessBizTalkReportsField;
            }
            set {
                this.canAccessBizTalkReportsField = value;
            }
        }

    }
}
