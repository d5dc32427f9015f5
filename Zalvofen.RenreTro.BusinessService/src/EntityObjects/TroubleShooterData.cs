namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BizTalkInfo", Namespace="http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0")]
    public class BizTalkInfo : System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string btVersionField;
        
        private string btVersionNumberField;
        
        private string btEditionField;
        
        private string bizTalkMgmtDbField;
        
        private string bizTalkMgmtSqlInstanceField;
        
        /// <remarks/>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string btVersion {
            get {
                return this.btVersionField;
            }
            set {
                this.btVersionField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string btVersionNumber {
            get {
                return this.btVersionNumberField;
            }
            set {
                this.btVersionNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string btEdition {
            get {
                return this.btEditionField;
            }
            set {
                this.btEditionField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string bizTalkMgmtDb {
            get {
                return this.bizTalkMgmtDbField;
            }
            set {
                this.bizTalkMgmtDbField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string bizTalkMgmtSqlInstance {
            get {
                return this.bizTalkMgmtSqlInstanceField;
            }
            set {
                this.bizTalkMgmtSqlInstanceField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LocalServerInformation", Namespace="http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0")]
    public class LocalServerInformation : System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string windowsProductNameField;
        
        private double windowsVersionField;
        
        private StringCollection dotNetVersionsField;
        
        private int iisMajorVersionField;
        
        private int iisMinorVersionField;
        
        private string iisVersionField;
        
        /// <remarks/>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string windowsProductName {
            get {
                return this.windowsProductNameField;
            }
            set {
                this.windowsProductNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double windowsVersion {
            get {
                return this.windowsVersionField;
            }
            set {
                this.windowsVersionField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public StringCollection dotNetVersions {
            get {
                return this.dotNetVersionsField;
            }
            set {
                this.dotNetVersionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public int iisMajorVersion {
            get {
                return this.iisMajorVersionField;
            }
            set {
                this.iisMajorVersionField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int iisMinorVersion {
            get {
                return this.iisMinorVersionField;
            }
            set {
                this.iisMinorVersionField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string iisVersion {
            get {
                return this.iisVersionField;
            }
            set {
                this.iisVersionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WebConfiguration", Namespace="http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0")]
    public class WebConfiguration : System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string installationFolderField;
        
        private string serviceAccountField;
        
        private string databaseConfigurationField;
        
        private string webVersionField;
        
        private SiteDetails siteField;
        
        private ApplicationPoolConfiguration applicationPoolConfigField;
        
        private bool aspNETInstalledField;
        
        private bool windowsAuthEnabledField;
        
        private bool wCFHTTPActivationField;
        
        private bool staticContentEnabledField;
        
        private ExceptionDetailCollection exceptionDetailsField;
        
        /// <remarks/>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string installationFolder {
            get {
                return this.installationFolderField;
            }
            set {
                this.installationFolderField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string serviceAccount {
            get {
                return this.serviceAccountField;
            }
            set {
                this.serviceAccountField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string databaseConfiguration {
            get {
                return this.databaseConfigurationField;
            }
            set {
                this.databaseConfigurationField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string webVersion {
            get {
                return this.webVersionField;
            }
            set {
                this.webVersionField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public SiteDetails site {
            get {
                return this.siteField;
            }
            set {
                this.siteField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public ApplicationPoolConfiguration applicationPoolConfig {
            get {
                return this.applicationPoolConfigField;
            }
            set {
                this.applicationPoolConfigField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public bool aspNETInstalled {
            get {
                return this.aspNETInstalledField;
            }
            set {
                this.aspNETInstalledField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public bool windowsAuthEnabled {
            get {
                return this.windowsAuthEnabledField;
            }
            set {
                this.windowsAuthEnabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public bool wCFHTTPActivation {
            get {
                return this.wCFHTTPActivationField;
            }
            set {
                this.wCFHTTPActivationField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public bool staticContentEnabled {
            get {
                return this.staticContentEnabledField;
            }
            set {
                this.staticContentEnabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public ExceptionDetailCollection exceptionDetails {
            get {
                return this.exceptionDetailsField;
            }
            set {
                this.exceptionDetailsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MonitoringConfiguration", Namespace="http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0")]
    public class MonitoringConfiguration : System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string installationFolderField;
        
        private string serviceAccountField;
        
        private string databaseConfigurationField;
        
        private string monitoringVersionField;
        
        private StringCollection monitoringServiceIdentityNTGroupsField;
        
        private ExceptionDetailCollection exceptionDetailsField;
        
        /// <remarks/>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string installationFolder {
            get {
                return this.installationFolderField;
            }
            set {
                this.installationFolderField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string serviceAccount {
            get {
                return this.serviceAccountField;
            }
            set {
                this.serviceAccountField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string databaseConfiguration {
            get {
                return this.databaseConfigurationField;
            }
            set {
                this.databaseConfigurationField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string monitoringVersion {
            get {
                return this.monitoringVersionField;
            }
            set {
                this.monitoringVersionField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public StringCollection monitoringServiceIdentityNTGroups {
            get {
                return this.monitoringServiceIdentityNTGroupsField;
            }
            set {
                this.monitoringServiceIdentityNTGroupsField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public ExceptionDetailCollection exceptionDetails {
            get {
                return this.exceptionDetailsField;
            }
            set {
                this.exceptionDetailsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AnalyticsConfiguration", Namespace="http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0")]
    public class AnalyticsConfiguration : System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string installationFolderField;
        
        private string serviceAccountField;
        
        private string databaseConfigurationField;
        
        private string analyticsVersionField;
        
        private StringCollection analyticsServiceIdentityNTGroupsField;
        
        private ExceptionDetailCollection exceptionDetailsField;
        
        /// <remarks/>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string installationFolder {
            get {
                return this.installationFolderField;
            }
            set {
                this.installationFolderField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string serviceAccount {
            get {
                return this.serviceAccountField;
            }
            set {
                this.serviceAccountField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string databaseConfiguration {
            get {
                return this.databaseConfigurationField;
            }
            set {
                this.databaseConfigurationField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string analyticsVersion {
            get {
                return this.analyticsVersionField;
            }
            set {
                this.analyticsVersionField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public StringCollection analyticsServiceIdentityNTGroups {
            get {
                return this.analyticsServiceIdentityNTGroupsField;
            }
            set {
                this.analyticsServiceIdentityNTGroupsField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public ExceptionDetailCollection exceptionDetails {
            get {
                return this.exceptionDetailsField;
            }
            set {
                this.exceptionDetailsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DatabaseConfiguration", Namespace="http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0")]
    public class DatabaseConfiguration : System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string instanceNameField;
        
        private string databaseNameField;
        
        private string databaseVersionField;
        
        private string databaseMajorField;
        
        private string databaseMinorField;
        
        private SqlAuthenticationMode dbSecurityModeField;
        
        private TopTablesCollection dbTopTablesField;
        
        private ExceptionDetailCollection exceptionDetailsField;
        
        /// <remarks/>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string instanceName {
            get {
                return this.instanceNameField;
            }
            set {
                this.instanceNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string databaseName {
            get {
                return this.databaseNameField;
            }
            set {
                this.databaseNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string databaseVersion {
            get {
                return this.databaseVersionField;
            }
            set {
                this.databaseVersionField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string databaseMajor {
            get {
                return this.databaseMajorField;
            }
            set {
                this.databaseMajorField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string databaseMinor {
            get {
                return this.databaseMinorField;
            }
            set {
                this.databaseMinorField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public SqlAuthenticationMode dbSecurityMode {
            get {
                return this.dbSecurityModeField;
            }
            set {
                this.dbSecurityModeField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public TopTablesCollection dbTopTables {
            get {
                return this.dbTopTablesField;
            }
            set {
                this.dbTopTablesField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public ExceptionDetailCollection exceptionDetails {
            get {
                return this.exceptionDetailsField;
            }
            set {
                this.exceptionDetailsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SiteDetails", Namespace="http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0")]
    public class SiteDetails : System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string virtualDirectoryField;
        
        private string siteNameField;
        
        private string siteURLField;
        
        private string adminServiceURLField;
        
        /// <remarks/>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string virtualDirectory {
            get {
                return this.virtualDirectoryField;
            }
            set {
                this.virtualDirectoryField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string siteName {
            get {
                return this.siteNameField;
            }
            set {
                this.siteNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string siteURL {
            get {
                return this.siteURLField;
            }
            set {
                this.siteURLField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string adminServiceURL {
            get {
                return this.adminServiceURLField;
            }
            set {
                this.adminServiceURLField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ApplicationPoolConfiguration", Namespace="http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0")]
    public class ApplicationPoolConfiguration : System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool enabled32BitApplicationsField;
        
        private IISHandlerMappingCollection virtualDirectorySvcHandleMappingsField;
        
        private string appPoolIdentityField;
        
        private StringCollection appPoolIdentityNTGroupsField;
        
        private string appPoolNameField;
        
        private string appPoolNETVersionField;
        
        private ExceptionDetailCollection exceptionDetailsField;
        
        /// <remarks/>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool enabled32BitApplications {
            get {
                return this.enabled32BitApplicationsField;
            }
            set {
                this.enabled32BitApplicationsField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public IISHandlerMappingCollection virtualDirectorySvcHandleMappings {
            get {
                return this.virtualDirectorySvcHandleMappingsField;
            }
            set {
                this.virtualDirectorySvcHandleMappingsField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string appPoolIdentity {
            get {
                return this.appPoolIdentityField;
            }
            set {
                this.appPoolIdentityField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public StringCollection appPoolIdentityNTGroups {
            get {
                return this.appPoolIdentityNTGroupsField;
            }
            set {
                this.appPoolIdentityNTGroupsField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string appPoolName {
            get {
                return this.appPoolNameField;
            }
            set {
                this.appPoolNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string appPoolNETVersion {
            get {
                return this.appPoolNETVersionField;
            }
            set {
                this.appPoolNETVersionField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public ExceptionDetailCollection exceptionDetails {
            get {
                return this.exceptionDetailsField;
            }
            set {
                this.exceptionDetailsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="IISHandlerMapping", Namespace="http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0")]
    public class IISHandlerMapping : System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string nameField;
        
        private string pathField;
        
        private string typeField;
        
        private string scriptProcessorField;
        
        private bool enabledField;
        
        /// <remarks/>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string path {
            get {
                return this.pathField;
            }
            set {
                this.pathField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string scriptProcessor {
            get {
                return this.scriptProcessorField;
            }
            set {
                this.scriptProcessorField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TopTables", Namespace="http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0")]
    public class TopTables : System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string schemaNameField;
        
        private string tableNameField;
        
        private string rowCountField;
        
        private string reservedMbField;
        
        private string dataMbField;
        
        private string indexSizeMbField;
        
        private string unusedMbField;
        
        /// <remarks/>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string schemaName {
            get {
                return this.schemaNameField;
            }
            set {
                this.schemaNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string tableName {
            get {
                return this.tableNameField;
            }
            set {
                this.tableNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string rowCount {
            get {
                return this.rowCountField;
            }
            set {
                this.rowCountField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string reservedMb {
            get {
                return this.reservedMbField;
            }
            set {
                this.reservedMbField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string dataMb {
            get {
                return this.dataMbField;
            }
            set {
                this.dataMbField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string indexSizeMb {
            get {
                return this.indexSizeMbField;
            }
            set {
                this.indexSizeMbField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string unusedMb {
            get {
                return this.unusedMbField;
            }
            set {
                this.unusedMbField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BizTalkNTGroups", Namespace="http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0")]
    public class BizTalkNTGroups : System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string bizTalkServerAdministratorsField;
        
        private string bizTalkServerOperatorsField;
        
        private StringCollection bizTalkApplicationUsersField;
        
        private StringCollection bizTalkIsolatedHostUsersField;
        
        private string ssoAdministratorsField;
        
        /// <remarks/>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string bizTalkServerAdministrators {
            get {
                return this.bizTalkServerAdministratorsField;
            }
            set {
                this.bizTalkServerAdministratorsField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string bizTalkServerOperators {
            get {
                return this.bizTalkServerOperatorsField;
            }
            set {
                this.bizTalkServerOperatorsField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public StringCollection bizTalkApplicationUsers {
            get {
                return this.bizTalkApplicationUsersField;
            }
            set {
                this.bizTalkApplicationUsersField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public StringCollection bizTalkIsolatedHostUsers {
            get {
                return this.bizTalkIsolatedHostUsersField;
            }
            set {
                this.bizTalkIsolatedHostUsersField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string ssoAdministrators {
            get {
                return this.ssoAdministratorsField;
            }
            set {
                this.ssoAdministratorsField = value;
            }
        }
    }
}
