namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Profile", Namespace="http://www.zalvofen.example/renretro/schemas/entity/admin/1.0")]
    public class Profile : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private UserAccessPolicyProfileType userAccessPolicyProfileTypeField;

        private string processIdentityField;

        private string authenticatedUserField;

        private RenreTroInfo renreTroInfoField;

        private RenreTroLicenseEdition environmentLicenseKeyEditionField;

        private string licenseExpiryField;

        private AdditionalLicenseInfo additionalLicenseInfoField;

        private UserProfile userDetailField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public UserAccessPolicyProfileType userAccessPolicyProfileType {
            get {
                return this.userAccessPolicyProfileTypeField;
            }
            set {
                this.userAccessPolicyProfileTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public string processIdentity {
            get {
                return this.processIdentityField;
            }
            set {
                this.processIdentityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public string authenticatedUser {
            get {
                return this.authenticatedUserField;
            }
            set {
                this.authenticatedUserField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public RenreTroInfo renreTroInfo {
            get {
                return this.renreTroInfoField;
            }
            set {
                this.renreTroInfoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public RenreTroLicenseEdition environmentLicenseKeyEdition {
            get {
                return this.environmentLicenseKeyEditionField;
            }
            set {
                this.environmentLicenseKeyEditionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string licenseExpiry {
            get {
                return this.licenseExpiryField;
            }
            set {
                this.licenseExpiryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public AdditionalLicenseInfo additionalLicenseInfo {
            get {
                return this.additionalLicenseInfoField;
            }
            set {
                this.additionalLicenseInfoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public UserProfile userDetail {
            get {
                return this.userDetailField;
            }
            set {
                this.userDetailField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RenreTroInfo", Namespace="http://www.zalvofen.example/renretro/schemas/entity/admin/1.0")]
    public class RenreTroInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string renretroVersionField;

        private string renretroDBVersionField;

        private RenreTroLicenseEdition renretroEditionField;

        private string deployedAppServerField;

        private string deployedDBServerField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string renretroVersion {
            get {
                return this.renretroVersionField;
            }
            set {
                this.renretroVersionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public string renretroDBVersion {
            get {
                return this.renretroDBVersionField;
            }
            set {
                this.renretroDBVersionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public RenreTroLicenseEdition renretroEdition {
            get {
                return this.renretroEditionField;
            }
            set {
                this.renretroEditionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string deployedAppServer {
            get {
                return this.deployedAppServerField;
            }
            set {
                this.deployedAppServerField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string deployedDBServer {
            get {
                return this.deployedDBServerField;
            }
            set {
                this.deployedDBServerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AdditionalLicenseInfo", Namespace="http://www.zalvofen.example/renretro/schemas/entity/admin/1.0")]
    public class AdditionalLicenseInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string companyField;

        private string environmentTypeField;

        private string adminitratorGroupField;

        private string biztalkServerVersionField;

        private string partnerNameField;

        private string partnerCountryField;

        private string productSpecNameField;

        private string productSpecCountryField;

        private string maxApplicationsField;

        private string maxServersField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string company {
            get {
                return this.companyField;
            }
            set {
                this.companyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string environmentType {
            get {
                return this.environmentTypeField;
            }
            set {
                this.environmentTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string adminitratorGroup {
            get {
                return this.adminitratorGroupField;
            }
            set {
                this.adminitratorGroupField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string biztalkServerVersion {
            get {
                return this.biztalkServerVersionField;
            }
            set {
                this.biztalkServerVersionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string partnerName {
            get {
                return this.partnerNameField;
            }
            set {
                this.partnerNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string partnerCountry {
            get {
                return this.partnerCountryField;
            }
            set {
                this.partnerCountryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string productSpecName {
            get {
                return this.productSpecNameField;
            }
            set {
                this.productSpecNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string productSpecCountry {
            get {
                return this.productSpecCountryField;
            }
            set {
                this.productSpecCountryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string maxApplications {
            get {
                return this.maxApplicationsField;
            }
            set {
                this.maxApplicationsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string maxServers {
            get {
                return this.maxServersField;
            }
            set {
                this.maxServersField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserProfile", Namespace="http://www.zalvofen.example/renretro/schemas/entity/admin/1.0")]
    public class UserProfile : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string domainNameField;

        private string userNameField;

        private string firstNameField;

        private string lastNameField;

        private string imageUrlField;

        private string emailField;

        private string telephoneField;

        private string timeZoneIdField;

        private string utcOffsetField;

        private string baseOffsetField;

        private string dateTimeFormatField;

        private string processIdentityField;

        private string userIdentityField;

        private bool isFirsttimeDemoShownField;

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
        public string firstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string lastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string imageUrl {
            get {
                return this.imageUrlField;
            }
            set {
                this.imageUrlField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string telephone {
            get {
                return this.telephoneField;
            }
            set {
                this.telephoneField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string timeZoneId {
            get {
                return this.timeZoneIdField;
            }
            set {
                this.timeZoneIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string utcOffset {
            get {
                return this.utcOffsetField;
            }
            set {
                this.utcOffsetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string baseOffset {
            get {
                return this.baseOffsetField;
            }
            set {
                this.baseOffsetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string dateTimeFormat {
            get {
                return this.dateTimeFormatField;
            }
            set {
                this.dateTimeFormatField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string processIdentity {
            get {
                return this.processIdentityField;
            }
            set {
                this.processIdentityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string userIdentity {
            get {
                return this.userIdentityField;
            }
            set {
                this.userIdentityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public bool isFirsttimeDemoShown {
            get {
                return this.isFirsttimeDemoShownField;
            }
            set {
                this.isFirsttimeDemoShownField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RenreTroLatestVersionInfo", Namespace="http://www.zalvofen.example/renretro/schemas/entity/admin/1.0")]
    public class RenreTroLatestVersionInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string latestVersionField;

        private string downloadUrlField;

        private string inAppAssistantKeyField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string latestVersion {
            get {
                return this.latestVersionField;
            }
            set {
                this.latestVersionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public string downloadUrl {
            get {
                return this.downloadUrlField;
            }
            set {
                this.downloadUrlField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public string inAppAssistantKey {
            get {
                return this.inAppAssistantKeyField;
            }
            set {
                this.inAppAssistantKeyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BizTalkLicenseCalculation", Namespace="http://www.zalvofen.example/renretro/schemas/entity/admin/1.0")]
    public class BizTalkLicenseCalculation : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string productEditionField;

        private bool bizTalk2010OrOlderVersionField;

        private int nrOfServersField;

        private string serverTypeField;

        private string processorTypeField;

        private string manufacturerField;

        private ushort familyField;

        private uint nrOfCPUCoresField;

        private uint nrOfLogicalProcessorsField;

        private double coreFactorField;

        private int pricingLicenseEditionField;

        private int totalLicensesNeededField;

        private double totalLicensePricingField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string productEdition {
            get {
                return this.productEditionField;
            }
            set {
                this.productEditionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool bizTalk2010OrOlderVersion {
            get {
                return this.bizTalk2010OrOlderVersionField;
            }
            set {
                this.bizTalk2010OrOlderVersionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int nrOfServers {
            get {
                return this.nrOfServersField;
            }
            set {
                this.nrOfServersField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string serverType {
            get {
                return this.serverTypeField;
            }
            set {
                this.serverTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string processorType {
            get {
                return this.processorTypeField;
            }
            set {
                this.processorTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string manufacturer {
            get {
                return this.manufacturerField;
            }
            set {
                this.manufacturerField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public ushort family {
            get {
                return this.familyField;
            }
            set {
                this.familyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public uint nrOfCPUCores {
            get {
                return this.nrOfCPUCoresField;
            }
            set {
                this.nrOfCPUCoresField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public uint nrOfLogicalProcessors {
            get {
                return this.nrOfLogicalProcessorsField;
            }
            set {
                this.nrOfLogicalProcessorsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public double coreFactor {
            get {
                return this.coreFactorField;
            }
            set {
                this.coreFactorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public int pricingLicenseEdition {
            get {
                return this.pricingLicenseEditionField;
            }
            set {
                this.pricingLicenseEditionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public int totalLicensesNeeded {
            get {
                return this.totalLicensesNeededField;
            }
            set {
                this.totalLicensesNeededField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public double totalLicensePricing {
            get {
                return this.totalLicensePricingField;
            }
            set {
                this.totalLicensePricingField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="User", Namespace="http://www.zalvofen.example/renretro/schemas/entity/admin/1.0")]
    public class User : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string environmentIdField;

        private string domainNameField;

        private string userNameField;

        private string serviceBusIdentityField;

        private bool isRoleField;

        private string createdByField;

        private UserAccessPolicy userAccessPolicyField;

        private UserProfile profileField;

        private int customProfileIdField;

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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public string domainName {
            get {
                return this.domainNameField;
            }
            set {
                this.domainNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public string userName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string serviceBusIdentity {
            get {
                return this.serviceBusIdentityField;
            }
            set {
                this.serviceBusIdentityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool isRole {
            get {
                return this.isRoleField;
            }
            set {
                this.isRoleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string createdBy {
            get {
                return this.createdByField;
            }
            set {
                this.createdByField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public UserAccessPolicy userAccessPolicy {
            get {
                return this.userAccessPolicyField;
            }
            set {
                this.userAccessPolicyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public UserProfile profile {
            get {
                return this.profileField;
            }
            set {
                this.profileField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public int customProfileId {
            get {
                return this.customProfileIdField;
            }
            set {
                this.customProfileIdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MonitoringService", Namespace="http://www.zalvofen.example/renretro/schemas/entity/admin/1.0")]
    public class MonitoringService : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string serviceNameField;

        private string serviceFriendlyNameField;

        private ChoiceYesNoUnknown isRunningField;

        private ChoiceYesNoUnknown isPausedField;

        private int pollingIntervalField;

        private ChoiceYesNoUnknown isLastExecutionSuccessfulField;

        private string lastExceptionField;

        private string descriptionField;

        private string startedDateTimeField;

        private string stoppedDateTimeField;

        private string lastExecutiongDateTimeField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string serviceName {
            get {
                return this.serviceNameField;
            }
            set {
                this.serviceNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string serviceFriendlyName {
            get {
                return this.serviceFriendlyNameField;
            }
            set {
                this.serviceFriendlyNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public ChoiceYesNoUnknown isRunning {
            get {
                return this.isRunningField;
            }
            set {
                this.isRunningField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public ChoiceYesNoUnknown isPaused {
            get {
                return this.isPausedField;
            }
            set {
                this.isPausedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int pollingInterval {
            get {
                return this.pollingIntervalField;
            }
            set {
                this.pollingIntervalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public ChoiceYesNoUnknown isLastExecutionSuccessful {
            get {
                return this.isLastExecutionSuccessfulField;
            }
            set {
                this.isLastExecutionSuccessfulField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string lastException {
            get {
                return this.lastExceptionField;
            }
            set {
                this.lastExceptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string startedDateTime {
            get {
                return this.startedDateTimeField;
            }
            set {
                this.startedDateTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string stoppedDateTime {
            get {
                return this.stoppedDateTimeField;
            }
            set {
                this.stoppedDateTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string lastExecutiongDateTime {
            get {
                return this.lastExecutiongDateTimeField;
            }
            set {
                this.lastExecutiongDateTimeField = value;
            }
        }
    }
}
