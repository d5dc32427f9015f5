namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Diagnostics;
    using System.Web.Services;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ImportKBArticleResultList", Namespace="http://schemas.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public class ImportKBArticleResultList : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private ImportKBThrottlingResultList importKBThrottlingResultListField;
        
        private ImportESBPortalResultList importESBPortalResultListField;
        
        private ImportKBEventLogResultList importKBEventLogResultListField;
        
        private ImportKBServiceInstanceResultList importKBServiceInstanceResultListField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ImportKBThrottlingResultList importKBThrottlingResultList {
            get {
                return this.importKBThrottlingResultListField;
            }
            set {
                this.importKBThrottlingResultListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public ImportESBPortalResultList importESBPortalResultList {
            get {
                return this.importESBPortalResultListField;
            }
            set {
                this.importESBPortalResultListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public ImportKBEventLogResultList importKBEventLogResultList {
            get {
                return this.importKBEventLogResultListField;
            }
            set {
                this.importKBEventLogResultListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public ImportKBServiceInstanceResultList importKBServiceInstanceResultList {
            get {
                return this.importKBServiceInstanceResultListField;
            }
            set {
                this.importKBServiceInstanceResultListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ImportAlarmResult", Namespace="http://schemas.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public class ImportAlarmResult : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string alarmNameField;
        
        private ImportStatus importStatusField;
        
        private OverwriteOption overwriteStatusField;
        
        private string exceptionDetailField;
        
        private bool isAnyMappingExceptionField;
        
        private ImportMappingResultList alarmMappingsResultField;

        private ImportProcessMonitorResultList processMonitorResultField;

        private ImportDataMonitorResultList mbqDataMonitorResultField;
        
        private ImportDataMonitorResultList tdqDataMonitorResultField;

        private ImportDataMonitorResultList bamDataMonitorResultField;

        private ImportDataMonitorResultList esbDataMonitorResultField;

        private ImportDataMonitorResultList ediDataMonitorResultField;

        private ImportDataMonitorResultList logicAppsDataMonitorResultField;

        private ImportDataMonitorResultList eventLogDataMonitorResultField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string alarmName {
            get {
                return this.alarmNameField;
            }
            set {
                this.alarmNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ImportStatus importStatus {
            get {
                return this.importStatusField;
            }
            set {
                this.importStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public OverwriteOption overwriteStatus {
            get {
                return this.overwriteStatusField;
            }
            set {
                this.overwriteStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string exceptionDetail {
            get {
                return this.exceptionDetailField;
            }
            set {
                this.exceptionDetailField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool isAnyMappingException {
            get {
                return this.isAnyMappingExceptionField;
            }
            set {
                this.isAnyMappingExceptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public ImportMappingResultList alarmMappingsResult {
            get {
                return this.alarmMappingsResultField;
            }
            set {
                this.alarmMappingsResultField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public ImportProcessMonitorResultList processMonitorResult {
            get {
                return this.processMonitorResultField;
            }
            set {
                this.processMonitorResultField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public ImportDataMonitorResultList mbqDataMonitorResult {
            get {
                return this.mbqDataMonitorResultField;
            }
            set {
                this.mbqDataMonitorResultField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public ImportDataMonitorResultList tdqDataMonitorResult {
            get {
                return this.tdqDataMonitorResultField;
            }
            set {
                this.tdqDataMonitorResultField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public ImportDataMonitorResultList bamDataMonitorResult {
            get {
                return this.bamDataMonitorResultField;
            }
            set {
                this.bamDataMonitorResultField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public ImportDataMonitorResultList esbDataMonitorResult {
            get {
                return this.esbDataMonitorResultField;
            }
            set {
                this.esbDataMonitorResultField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public ImportDataMonitorResultList ediDataMonitorResult {
            get {
                return this.ediDataMonitorResultField;
            }
            set {
                this.ediDataMonitorResultField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public ImportDataMonitorResultList logicAppsDataMonitorResult {
            get {
                return this.logicAppsDataMonitorResultField;
            }
            set {
                this.logicAppsDataMonitorResultField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public ImportDataMonitorResultList eventLogDataMonitorResult
        {
            get
            {
                return this.eventLogDataMonitorResultField;
            }
            set
            {
                this.eventLogDataMonitorResultField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ImportUserAccessPoliciesResult", Namespace="http://schemas.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public class ImportUserAccessPoliciesResult : object, System.Runtime.Serialization.IExtensibleDataObject {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string domainNameField;

        private string userOrRoleNameField;

        private ImportStatus importStatusField;

        private OverwriteOption overwriteStatusField;

        private string exceptionDetailField;

        private bool isAnyMappingExceptionField;

        private bool isSuperUserField;

        private bool isRoleField;

        private UserAccessPolicy serializedUserAccessPolicyField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string domainName
        {
            get
            {
                return this.domainNameField;
            }
            set
            {
                this.domainNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string userOrRoleName
        {
            get
            {
                return this.userOrRoleNameField;
            }
            set
            {
                this.userOrRoleNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, Order = 2)]
        public ImportStatus importStatus
        {
            get
            {
                return this.importStatusField;
            }
            set
            {
                this.importStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public OverwriteOption overwriteStatus {
            get {
                return this.overwriteStatusField;
            }
            set {
                this.overwriteStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string exceptionDetail {
            get {
                return this.exceptionDetailField;
            }
            set {
                this.exceptionDetailField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool isAnyMappingException {
            get {
                return this.isAnyMappingExceptionField;
            }
            set {
                this.isAnyMappingExceptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public bool isSuperUser {
            get {
                return this.isSuperUserField;
            }
            set {
                this.isSuperUserField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public bool isRole {
            get {
                return this.isRoleField;
            }
            set {
                this.isRoleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public UserAccessPolicy serializedUserAccessPolicy {
            get {
                return this.serializedUserAccessPolicyField;
            }
            set {
                this.serializedUserAccessPolicyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ImportSavedQueriesResult", Namespace="http://schemas.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public class ImportSavedQueriesResult : object, System.Runtime.Serialization.IExtensibleDataObject {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string nameField;

        private SaveQueryType queryTypeField;

        private string querySubTypeField;

        private CompositeFilter serializedCompositeFilterField;

        private long maxMatchesField;

        private bool userNameField;

        private ImportStatus importStatusField;

        private OverwriteOption overwriteStatusField;

        private string exceptionDetailField;

        private bool isAnyMappingExceptionField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public SaveQueryType queryType {
            get {
                return this.queryTypeField;
            }
            set {
                this.queryTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public string querySubType {
            get {
                return this.querySubTypeField;
            }
            set {
                this.querySubTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public CompositeFilter serializedCompositeFilter {
            get {
                return this.serializedCompositeFilterField;
            }
            set {
                this.serializedCompositeFilterField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public long maxMatches {
            get {
                return this.maxMatchesField;
            }
            set {
                this.maxMatchesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool userName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public ImportStatus importStatus {
            get {
                return this.importStatusField;
            }
            set {
                this.importStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public OverwriteOption overwriteStatus {
            get {
                return this.overwriteStatusField;
            }
            set {
                this.overwriteStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string exceptionDetail {
            get {
                return this.exceptionDetailField;
            }
            set {
                this.exceptionDetailField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public bool isAnyMappingException {
            get {
                return this.isAnyMappingExceptionField;
            }
            set {
                this.isAnyMappingExceptionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ImportCustomSQLQueriesResult", Namespace="http://schemas.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public class ImportCustomSQLQueriesResult : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string idField;
        
        private string nameField;
        
        private string sqlInstanceField;
        
        private string databaseField;

        private string sqlQueryField;

        private bool isGlobalField;

        private string authenticationModeField;

        private string userNameField;

        private string passwordField;
        
        private ImportStatus importStatusField;
        
        private OverwriteOption overwriteStatusField;
        
        private string exceptionDetailField;
        
        private bool isAnyMappingExceptionField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string sqlInstance {
            get {
                return this.sqlInstanceField;
            }
            set {
                this.sqlInstanceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string database {
            get {
                return this.databaseField;
            }
            set {
                this.databaseField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string sqlQuery {
            get {
                return this.sqlQueryField;
            }
            set {
                this.sqlQueryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool isGlobal {
            get {
                return this.isGlobalField;
            }
            set {
                this.isGlobalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string authenticationMode {
            get {
                return this.authenticationModeField;
            }
            set {
                this.authenticationModeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string userName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public ImportStatus importStatus {
            get {
                return this.importStatusField;
            }
            set {
                this.importStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public OverwriteOption overwriteStatus {
            get {
                return this.overwriteStatusField;
            }
            set {
                this.overwriteStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string exceptionDetail {
            get {
                return this.exceptionDetailField;
            }
            set {
                this.exceptionDetailField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public bool isAnyMappingException {
            get {
                return this.isAnyMappingExceptionField;
            }
            set {
                this.isAnyMappingExceptionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ImportBizTalkReportsScheduleResult", Namespace="http://schemas.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public class ImportBizTalkReportsScheduleResult : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private ReportingSchedule reportingScheduleField;
        
        private ImportBizTalkReportingDashboardResultList reportingDashboardResultsField;
        
        private OverwriteOption overwriteExistingBizTalkReportsField;
        
        private ImportStatus importStatusField;
        
        private string exceptionDetailField;
        
        private bool isAnyMappingExceptionField;
        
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
        public ImportBizTalkReportingDashboardResultList reportingDashboardResults {
            get {
                return this.reportingDashboardResultsField;
            }
            set {
                this.reportingDashboardResultsField = value;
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public ImportStatus importStatus {
            get {
                return this.importStatusField;
            }
            set {
                this.importStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string exceptionDetail {
            get {
                return this.exceptionDetailField;
            }
            set {
                this.exceptionDetailField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool isAnyMappingException {
            get {
                return this.isAnyMappingExceptionField;
            }
            set {
                this.isAnyMappingExceptionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ImportUserDashboard", Namespace="http://schemas.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public class ImportUserDashboard : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string domainNameField;
        
        private string userNameField;

        private string ntGroupNameField;

        private Dashboard userDashboardField;
        
        private ImportStatus importStatusField;
        
        private OverwriteOption overwriteExistingUserDashboardField;
        
        private string exceptionDetailField;
        
        private bool isUserAccessPolicyExistsField;
        
        private bool isDashboardExistsField;
        
        private bool isAnyMappingExceptionField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public ImportStatus importStatus {
            get {
                return this.importStatusField;
            }
            set {
                this.importStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public OverwriteOption overwriteExistingUserDashboard {
            get {
                return this.overwriteExistingUserDashboardField;
            }
            set {
                this.overwriteExistingUserDashboardField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string exceptionDetail {
            get {
                return this.exceptionDetailField;
            }
            set {
                this.exceptionDetailField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public bool isUserAccessPolicyExists {
            get {
                return this.isUserAccessPolicyExistsField;
            }
            set {
                this.isUserAccessPolicyExistsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public bool isDashboardExists {
            get {
                return this.isDashboardExistsField;
            }
            set {
                this.isDashboardExistsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public bool isAnyMappingException {
            get {
                return this.isAnyMappingExceptionField;
            }
            set {
                this.isAnyMappingExceptionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ImportCustomWidget", Namespace="http://schemas.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public class ImportCustomWidget : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private ExternalIntegrationWidget customWidgetField;
        
        private ImportStatus importStatusField;
        
        private OverwriteOption overwriteExistingCustomWidgetField;
        
        private string exceptionDetailField;
        
        private bool isAnyMappingExceptionField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ExternalIntegrationWidget customWidget {
            get {
                return this.customWidgetField;
            }
            set {
                this.customWidgetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ImportStatus importStatus {
            get {
                return this.importStatusField;
            }
            set {
                this.importStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMember()]
        public OverwriteOption overwriteExistingCustomWidget {
            get {
                return this.overwriteExistingCustomWidgetField;
            }
            set {
                this.overwriteExistingCustomWidgetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string exceptionDetail {
            get {
                return this.exceptionDetailField;
            }
            set {
                this.exceptionDetailField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool isAnyMappingException {
            get {
                return this.isAnyMappingExceptionField;
            }
            set {
                this.isAnyMappingExceptionField = value;
            }
        }
    }
}
