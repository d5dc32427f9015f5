namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BizTalkReportsScheduleConfiguration", Namespace="http://www.vendor.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public partial class BizTalkReportsScheduleConfiguration : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private ReportingSchedule reportingScheduleField;
        
        private ReportingDashboards reportingDashboardsField;
        
        private OverwriteOption overwriteExistingBizTalkReportsField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ReportingSchedule reportingSchedule {
            get {
                return this.reportingScheduleField;
            }
            set {
                this.reportingScheduleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public ReportingDashboards reportingDashboards {
            get {
                return this.reportingDashboardsField;
            }
            set {
                this.reportingDashboardsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public OverwriteOption overwriteExistingBizTalkReports {
            get {
                return this.overwriteExistingBizTalkReportsField;
            }
            set {
                this.overwriteExistingBizTalkReportsField = value;
            }
        }
    }
}


namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReportingSchedule", Namespace="http://www.vendor.example/renretro/schemas/entity/analytics/1.0")]
    public partial class ReportingSchedule : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int idField;
        
        private string environmentIdField;
        
        private string nameField;
        
        private string descriptionField;
        
        private bool isScheduleDisabledField;
        
        private long scheduleTypeField;
        
        private string scheduleTimeField;
        
        private string weeklyScheduleDayField;
        
        private long monthlyScheduleDateField;
        
        private string commaSeparatedEmailsField;
        
        private long nextRunTimeField;
        
        private bool hasExecutedField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public string environmentId {
            get {
                return this.environmentIdField;
            }
            set {
                this.environmentIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public bool isScheduleDisabled {
            get {
                return this.isScheduleDisabledField;
            }
            set {
                this.isScheduleDisabledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public long scheduleType {
            get {
                return this.scheduleTypeField;
            }
            set {
                this.scheduleTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string scheduleTime {
            get {
                return this.scheduleTimeField;
            }
            set {
                this.scheduleTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string weeklyScheduleDay {
            get {
                return this.weeklyScheduleDayField;
            }
            set {
                this.weeklyScheduleDayField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public long monthlyScheduleDate {
            get {
                return this.monthlyScheduleDateField;
            }
            set {
                this.monthlyScheduleDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string commaSeparatedEmails {
            get {
                return this.commaSeparatedEmailsField;
            }
            set {
                this.commaSeparatedEmailsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public long nextRunTime {
            get {
                return this.nextRunTimeField;
            }
            set {
                this.nextRunTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public bool hasExecuted {
            get {
                return this.hasExecutedField;
            }
            set {
                this.hasExecutedField = value;
            }
        }
    }
}


namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReportingDashboard", Namespace="http://www.vendor.example/renretro/schemas/entity/analytics/1.0")]
    public partial class ReportingDashboard : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private long idField;
        
        private string environmentIdField;
        
        private string nameField;
        
        private long scheduleIdField;
        
        private long scheduleTypeField;
        
        private string scheduleTimeField;
        
        private string widgetConfigsField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public string environmentId {
            get {
                return this.environmentIdField;
            }
            set {
                this.environmentIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public long scheduleId {
            get {
                return this.scheduleIdField;
            }
            set {
                this.scheduleIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public long scheduleType {
            get {
                return this.scheduleTypeField;
            }
            set {
                this.scheduleTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string scheduleTime {
            get {
                return this.scheduleTimeField;
            }
            set {
                this.scheduleTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string widgetConfigs {
            get {
                return this.widgetConfigsField;
            }
            set {
                this.widgetConfigsField = value;
            }
        }
    }
}


namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserDashboardConfiguration", Namespace="http://www.vendor.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public partial class UserDashboardConfiguration : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string domainNameField;
        
        private string userNameField;
        
        private string ntGroupNameField;
        
        private Dashboard userDashboardField;
        
        private OverwriteOption overwriteExistingUserDashboardField;
        
        private string exceptionDetailField;
        
        private bool isAnyExceptionField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string domainName {
            get {
                return this.domainNameField;
            }
            set {
                this.domainNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string userName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string ntGroupName {
            get {
                return this.ntGroupNameField;
            }
            set {
                this.ntGroupNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public Dashboard userDashboard {
            get {
                return this.userDashboardField;
            }
            set {
                this.userDashboardField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public OverwriteOption overwriteExistingUserDashboard {
            get {
                return this.overwriteExistingUserDashboardField;
            }
            set {
                this.overwriteExistingUserDashboardField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string exceptionDetail {
            get {
                return this.exceptionDetailField;
            }
            set {
                this.exceptionDetailField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public bool isAnyException {
            get {
                return this.isAnyExceptionField;
            }
            set {
                this.isAnyExceptionField = value;
            }
        }
    }
}


namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Dashboard", Namespace="http://www.vendor.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public partial class Dashboard : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string environmentIdField;
        
        private string nameField;
        
        private string widgetConfigsField;
        
        private string typeField;
        
        private bool isGlobalDashboardField;
        
        private bool isBasicWidgetEnabledField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string environmentId {
            get {
                return this.environmentIdField;
            }
            set {
                this.environmentIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string widgetConfigs {
            get {
                return this.widgetConfigsField;
            }
            set {
                this.widgetConfigsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool isGlobalDashboard {
            get {
                return this.isGlobalDashboardField;
            }
            set {
                this.isGlobalDashboardField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool isBasicWidgetEnabled {
            get {
                return this.isBasicWidgetEnabledField;
            }
            set {
                this.isBasicWidgetEnabledField = value;
            }
        }
    }
}


namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomWidgetConfiguration", Namespace="http://www.vendor.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public partial class CustomWidgetConfiguration : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private ExternalIntegrationWidget externalIntegrationWidgetField;
        
        private string widgetScriptField;
        
        private OverwriteOption overwriteExistingCustomWidgetField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ExternalIntegrationWidget externalIntegrationWidget {
            get {
                return this.externalIntegrationWidgetField;
            }
            set {
                this.externalIntegrationWidgetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string widgetScript {
            get {
                return this.widgetScriptField;
            }
            set {
                this.widgetScriptField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public OverwriteOption overwriteExistingCustomWidget {
            get {
                return this.overwriteExistingCustomWidgetField;
            }
            set {
                this.overwriteExistingCustomWidgetField = value;
            }
        }
    }
}


namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExportData", Namespace="http://www.vendor.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public partial class ExportData : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string versionField;
        
        private BizTalkEnvironmentSetting environmentField;
        
        private EnvironmentMetaData usedEnvironmentMetaDataField;
        
        private AlarmConfigurationList alarmConfigurationsField;
        
        private UserAccessPoliciesConfigurationList userAccessPoliciesConfigurationsField;
        
        private SavedQueriesConfigurationList savedQueriesConfigurationsField;
        
        private CustomSQLQueryConfigurationList customSQLQueryConfigurationsField;
        
        private KBArticleConfigurationList kbArticleConfigurationsField;
        
        private BizTalkReportsScheduleConfigurationList bizTalkReportsScheduleConfigurationsField;
        
        private UserDashboardConfigurationList userDashboardConfigurationsField;
        
        private CustomWidgetConfigurationList customWidgetConfigurationsField;
        
        private ApplicationGroupsConfigurationList applicationGroupConfigurationsField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public BizTalkEnvironmentSetting environment {
            get {
                return this.environmentField;
            }
            set {
                this.environmentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public EnvironmentMetaData usedEnvironmentMetaData {
            get {
                return this.usedEnvironmentMetaDataField;
            }
            set {
                this.usedEnvironmentMetaDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public AlarmConfigurationList alarmConfigurations {
            get {
                return this.alarmConfigurationsField;
            }
            set {
                this.alarmConfigurationsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public UserAccessPoliciesConfigurationList userAccessPoliciesConfigurations {
            get {
                return this.userAccessPoliciesConfigurationsField;
            }
            set {
                this.userAccessPoliciesConfigurationsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public SavedQueriesConfigurationList savedQueriesConfigurations {
            get {
                return this.savedQueriesConfigurationsField;
            }
            set {
                this.savedQueriesConfigurationsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public CustomSQLQueryConfigurationList customSQLQueryConfigurations {
            get {
                return this.customSQLQueryConfigurationsField;
            }
            set {
                this.customSQLQueryConfigurationsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public KBArticleConfigurationList kbArticleConfigurations {
            get {
                return this.kbArticleConfigurationsField;
            }
            set {
                this.kbArticleConfigurationsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public BizTalkReportsScheduleConfigurationList bizTalkReportsScheduleConfigurations {
            get {
                return this.bizTalkReportsScheduleConfigurationsField;
            }
            set {
                this.bizTalkReportsScheduleConfigurationsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public UserDashboardConfigurationList userDashboardConfigurations {
            get {
                return this.userDashboardConfigurationsField;
            }
            set {
                this.userDashboardConfigurationsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public CustomWidgetConfigurationList customWidgetConfigurations {
            get {
                return this.customWidgetConfigurationsField;
            }
            set {
                this.customWidgetConfigurationsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public ApplicationGroupsConfigurationList applicationGroupConfigurations {
            get {
                return this.applicationGroupConfigurationsField;
            }
            set {
                this.applicationGroupConfigurationsField = value;
            }
        }
    }
}


namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EnvironmentMetaData", Namespace="http://www.vendor.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public partial class EnvironmentMetaData : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private StringList biztalkServerNamesField;
        
        private StringList sqlServerNamesField;
        
        private StringList sqlServerInstanceNamesField;
        
        private MappingKeyValueList eventLogServerNamesField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public StringList biztalkServerNames {
            get {
                return this.biztalkServerNamesField;
            }
            set {
                this.biztalkServerNamesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public StringList sqlServerNames {
            get {
                return this.sqlServerNamesField;
            }
            set {
                this.sqlServerNamesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public StringList sqlServerInstanceNames {
            get {
                return this.sqlServerInstanceNamesField;
            }
            set {
                this.sqlServerInstanceNamesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public MappingKeyValueList eventLogServerNames {
            get {
                return this.eventLogServerNamesField;
            }
            set {
                this.eventLogServerNamesField = value;
            }
        }
    }
}


namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ImportDataResult", Namespace="http://www.vendor.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public partial class ImportDataResult : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private BizTalkEnvironmentSetting environmentField;
        
        private ImportAlarmResultList alarmResultField;
        
        private ImportUserAccessPoliciesResultList userAccessPoliciesResultField;
        
        private ImportSavedQueriesResultList savedQueriesResultField;
        
        private ImportCustomSQLQueriesResultList customSQLQueriesResultListField;
        
        private ImportKBArticleResultList kbArticleResultListField;
        
        private ImportBizTalkReportsScheduleResultList bizTalkReportsScheduleResultListField;
        
        private ImportUserDashboardResultList userDashboardsResultListField;
        
        private ImportCustomWidgetResultList customWidgetResultListField;
        
        private ImportApplicationGroupResultList applicationGroupResultListField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public BizTalkEnvironmentSetting environment {
            get {
                return this.environmentField;
            }
            set {
                this.environmentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public ImportAlarmResultList alarmResult {
            get {
                return this.alarmResultField;
            }
            set {
                this.alarmResultField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public ImportUserAccessPoliciesResultList userAccessPoliciesResult {
            get {
                return this.userAccessPoliciesResultField;
            }
            set {
                this.userAccessPoliciesResultField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public ImportSavedQueriesResultList savedQueriesResult {
            get {
                return this.savedQueriesResultField;
            }
            set {
                this.savedQueriesResultField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public ImportCustomSQLQueriesResultList customSQLQueriesResultList {
            get {
                return this.customSQLQueriesResultListField;
            }
            set {
                this.customSQLQueriesResultListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public ImportKBArticleResultList kbArticleResultList {
            get {
                return this.kbArticleResultListField;
            }
            set {
                this.kbArticleResultListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public ImportBizTalkReportsScheduleResultList bizTalkReportsScheduleResultList {
            get {
                return this.bizTalkReportsScheduleResultListField;
            }
            set {
                this.bizTalkReportsScheduleResultListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public ImportUserDashboardResultList userDashboardsResultList {
            get {
                return this.userDashboardsResultListField;
            }
            set {
                this.userDashboardsResultListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public ImportCustomWidgetResultList customWidgetResultList {
            get {
                return this.customWidgetResultListField;
            }
            set {
                this.customWidgetResultListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public ImportApplicationGroupResultList applicationGroupResultList {
            get {
                return this.applicationGroupResultListField;
            }
            set {
                this.applicationGroupResultListField = value;
            }
        }
    }
}
