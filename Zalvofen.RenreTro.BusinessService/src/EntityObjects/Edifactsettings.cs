namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EDIFACTAcknowledgeSettingsInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class EDIFACTAcknowledgeSettingsInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool receiptofMessageField;
        
        private bool ediFACTAcknowledgementField;
        
        private bool generateSGLoopField;
        
        private bool isDonotBatchRecieptofMessageField;
        
        private bool isDonotBatchAcknowledgementField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool receiptofMessage {
            get {
                return this.receiptofMessageField;
            }
            set {
                this.receiptofMessageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool ediFACTAcknowledgement {
            get {
                return this.ediFACTAcknowledgementField;
            }
            set {
                this.ediFACTAcknowledgementField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool generateSGLoop {
            get {
                return this.generateSGLoopField;
            }
            set {
                this.generateSGLoopField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool isDonotBatchRecieptofMessage {
            get {
                return this.isDonotBatchRecieptofMessageField;
            }
            set {
                this.isDonotBatchRecieptofMessageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool isDonotBatchAcknowledgement {
            get {
                return this.isDonotBatchAcknowledgementField;
            }
            set {
                this.isDonotBatchAcknowledgementField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AdvancedSettingsInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class AdvancedSettingsInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string enableISAllUsageField;
        
        private ValidationSettingsInfoList validationSettingsDataField;
        
        private string reptitionCharacterField;
        
        private bool interchangeResetLimitField;
        
        private bool transactionsetResetLimitField;
        
        private bool groupControlResetLimitField;
        
        private bool applyNewIdField;
        
        private string controlVersionNumberField;
        
        private string usageIndicatorField;
        
        private UsageIndicatorSettingsInfoList usageIndicatorSettingsDataField;
        
        private EDIFACTEnvelopeSettingsInfo ediFACTEnvelopeSettingsDataField;
        
        private string characterSetUsedField;
        
        private CharacterSetSeparatorsInfo characterSetSeparatorsDataField;
        
        private string interchangePrefixField;
        
        private string interchangeControlNumberField;
        
        private string interchangeSuffixField;
        
        private string groupControlNumberPrefixField;
        
        private string groupControlNumberField;
        
        private string groupControlNumberSuffixField;
        
        private string transactionSetControlNumberField;
        
        private string transactionSetPrefixField;
        
        private string transactionSetSuffixField;
        
        private bool controlNoInterchangeDuplicatesField;
        
        private string controlCheckDuplicateDaysField;
        
        private bool disallowGroupControlNumberDuplicatesField;
        
        private bool disallowTransactionsetNumberDuplicatesField;
        
        private bool internalSettingsDecimalFormatField;
        
        private bool internalSettingsXMLTrailingSeparatorsField;
        
        private string internalInboundBatchField;
        
        private EnvelopeSettingsInfoList agreementResolversField;
        
        private string senderQualifierField;
        
        private string senderQualifierValueField;
        
        private string recipientQualifierField;
        
        private string recipientQualifierValueField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string enableISAllUsage {
            get {
                return this.enableISAllUsageField;
            }
            set {
                this.enableISAllUsageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ValidationSettingsInfoList validationSettingsData {
            get {
                return this.validationSettingsDataField;
            }
            set {
                this.validationSettingsDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string reptitionCharacter {
            get {
                return this.reptitionCharacterField;
            }
            set {
                this.reptitionCharacterField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool interchangeResetLimit {
            get {
                return this.interchangeResetLimitField;
            }
            set {
                this.interchangeResetLimitField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool transactionsetResetLimit {
            get {
                return this.transactionsetResetLimitField;
            }
            set {
                this.transactionsetResetLimitField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool groupControlResetLimit {
            get {
                return this.groupControlResetLimitField;
            }
            set {
                this.groupControlResetLimitField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public bool applyNewId {
            get {
                return this.applyNewIdField;
            }
            set {
                this.applyNewIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string controlVersionNumber {
            get {
                return this.controlVersionNumberField;
            }
            set {
                this.controlVersionNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string usageIndicator {
            get {
                return this.usageIndicatorField;
            }
            set {
                this.usageIndicatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public UsageIndicatorSettingsInfoList usageIndicatorSettingsData {
            get {
                return this.usageIndicatorSettingsDataField;
            }
            set {
                this.usageIndicatorSettingsDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public EDIFACTEnvelopeSettingsInfo ediFACTEnvelopeSettingsData {
            get {
                return this.ediFACTEnvelopeSettingsDataField;
            }
            set {
                this.ediFACTEnvelopeSettingsDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string characterSetUsed {
            get {
                return this.characterSetUsedField;
            }
            set {
                this.characterSetUsedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public CharacterSetSeparatorsInfo characterSetSeparatorsData {
            get {
                return this.characterSetSeparatorsDataField;
            }
            set {
                this.characterSetSeparatorsDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string interchangePrefix {
            get {
                return this.interchangePrefixField;
            }
            set {
                this.interchangePrefixField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string interchangeControlNumber {
            get {
                return this.interchangeControlNumberField;
            }
            set {
                this.interchangeControlNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string interchangeSuffix {
            get {
                return this.interchangeSuffixField;
            }
            set {
                this.interchangeSuffixField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string groupControlNumberPrefix {
            get {
                return this.groupControlNumberPrefixField;
            }
            set {
                this.groupControlNumberPrefixField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public string groupControlNumber {
            get {
                return this.groupControlNumberField;
            }
            set {
                this.groupControlNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public string groupControlNumberSuffix {
            get {
                return this.groupControlNumberSuffixField;
            }
            set {
                this.groupControlNumberSuffixField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public string transactionSetControlNumber {
            get {
                return this.transactionSetControlNumberField;
            }
            set {
                this.transactionSetControlNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string transactionSetPrefix {
            get {
                return this.transactionSetPrefixField;
            }
            set {
                this.transactionSetPrefixField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string transactionSetSuffix {
            get {
                return this.transactionSetSuffixField;
            }
            set {
                this.transactionSetSuffixField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=22)]
        public bool controlNoInterchangeDuplicates {
            get {
                return this.controlNoInterchangeDuplicatesField;
            }
            set {
                this.controlNoInterchangeDuplicatesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=23)]
        public string controlCheckDuplicateDays {
            get {
                return this.controlCheckDuplicateDaysField;
            }
            set {
                this.controlCheckDuplicateDaysField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=24)]
        public bool disallowGroupControlNumberDuplicates {
            get {
                return this.disallowGroupControlNumberDuplicatesField;
            }
            set {
                this.disallowGroupControlNumberDuplicatesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=25)]
        public bool disallowTransactionsetNumberDuplicates {
            get {
                return this.disallowTransactionsetNumberDuplicatesField;
            }
            set {
                this.disallowTransactionsetNumberDuplicatesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=26)]
        public bool internalSettingsDecimalFormat {
            get {
                return this.internalSettingsDecimalFormatField;
            }
            set {
                this.internalSettingsDecimalFormatField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=27)]
        public bool internalSettingsXMLTrailingSeparators {
            get {
                return this.internalSettingsXMLTrailingSeparatorsField;
            }
            set {
                this.internalSettingsXMLTrailingSeparatorsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=28)]
        public string internalInboundBatch {
            get {
                return this.internalInboundBatchField;
            }
            set {
                this.internalInboundBatchField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=29)]
        public EnvelopeSettingsInfoList agreementResolvers {
            get {
                return this.agreementResolversField;
            }
            set {
                this.agreementResolversField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=30)]
        public string senderQualifier {
            get {
                return this.senderQualifierField;
            }
            set {
                this.senderQualifierField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=31)]
        public string senderQualifierValue {
            get {
                return this.senderQualifierValueField;
            }
            set {
                this.senderQualifierValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=32)]
        public string recipientQualifier {
            get {
                return this.recipientQualifierField;
            }
            set {
                this.recipientQualifierField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=33)]
        public string recipientQualifierValue {
            get {
                return this.recipientQualifierValueField;
            }
            set {
                this.recipientQualifierValueField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InterchangeLocalHostSettings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class InterchangeLocalHostSettings : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string ackControlNumberField;
        
        private bool isResetLowerLimitField;
        
        private bool isRouteAcktoSendPipelineField;
        
        private bool isMaskSecurityAuthorizationField;

        private string internalInboundBatchField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ackControlNumber {
            get {
                return this.ackControlNumberField;
            }
            set {
                this.ackControlNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isResetLowerLimit {
            get {
                return this.isResetLowerLimitField;
            }
            set {
                this.isResetLowerLimitField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isRouteAcktoSendPipeline {
            get {
                return this.isRouteAcktoSendPipelineField;
            }
            set {
                this.isRouteAcktoSendPipelineField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool isMaskSecurityAuthorization {
            get {
                return this.isMaskSecurityAuthorizationField;
            }
            set {
                this.isMaskSecurityAuthorizationField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string internalInboundBatch {
            get {
                return this.internalInboundBatchField;
            }
            set {
                this.internalInboundBatchField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EDIFACTSchemaSettingsInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class EDIFACTSchemaSettingsInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string versionField;
        
        private string transactionTypeField;
        
        private string releaseField;
        
        private string associationAssignedCodeField;
        
        private string appSenderIDField;
        
        private string appSenderCodeQualifierField;
        
        private string schemaField;
        
        private bool isDefaultField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string transactionType {
            get {
                return this.transactionTypeField;
            }
            set {
                this.transactionTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string release {
            get {
                return this.releaseField;
            }
            set {
                this.releaseField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string associationAssignedCode {
            get {
                return this.associationAssignedCodeField;
            }
            set {
                this.associationAssignedCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string appSenderID {
            get {
                return this.appSenderIDField;
            }
            set {
                this.appSenderIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string appSenderCodeQualifier {
            get {
                return this.appSenderCodeQualifierField;
            }
            set {
                this.appSenderCodeQualifierField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string schema {
            get {
                return this.schemaField;
            }
            set {
                this.schemaField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public bool isDefault {
            get {
                return this.isDefaultField;
            }
            set {
                this.isDefaultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BatchConfigurationInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class BatchConfigurationInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string nameField;
        
        private string descriptionField;
        
        private string statusField;
        
        private string batchIDField;
        
        private string orchestrationInstanceIDField;

        private string batchFilterField;

        private bool releaseScheduleField;

        private bool enableTransactionSetField;

        private string maxTransactionSetOptionField;

        private string maxTransactionSetInField;

        private bool enableInterchangeMaxCharsField;

        private string maxInterchangeCharsField;

        private bool enableExternalReleaseTriggerField;

        private bool enableActivationStartImmediatelyField;

        private string activationDateTimeField;

        private string terminationOptionField;

        private string terminationEndOccurrencesField;

        private string terminationEndByField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string batchID {
            get {
                return this.batchIDField;
            }
            set {
                this.batchIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string orchestrationInstanceID {
            get {
                return this.orchestrationInstanceIDField;
            }
            set {
                this.orchestrationInstanceIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string batchFilter {
            get {
                return this.batchFilterField;
            }
            set {
                this.batchFilterField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public bool releaseSchedule {
            get {
                return this.releaseScheduleField;
            }
            set {
                this.releaseScheduleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public bool enableTransactionSet {
            get {
                return this.enableTransactionSetField;
            }
            set {
                this.enableTransactionSetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string maxTransactionSetOption {
            get {
                return this.maxTransactionSetOptionField;
            }
            set {
                this.maxTransactionSetOptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string maxTransactionSetIn {
            get {
                return this.maxTransactionSetInField;
            }
            set {
                this.maxTransactionSetInField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public bool enableInterchangeMaxChars {
            get {
                return this.enableInterchangeMaxCharsField;
            }
            set {
                this.enableInterchangeMaxCharsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string maxInterchangeChars {
            get {
                return this.maxInterchangeCharsField;
            }
            set {
                this.maxInterchangeCharsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public bool enableExternalReleaseTrigger {
            get {
                return this.enableExternalReleaseTriggerField;
            }
            set {
                this.enableExternalReleaseTriggerField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public bool enableActivationStartImmediately {
            get {
                return this.enableActivationStartImmediatelyField;
            }
            set {
                this.enableActivationStartImmediatelyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string activationDateTime {
            get {
                return this.activationDateTimeField;
            }
            set {
                this.activationDateTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string terminationOption {
            get {
                return this.terminationOptionField;
            }
            set {
                this.terminationOptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string terminationEndOccurrences {
            get {
                return this.terminationEndOccurrencesField;
            }
            set {
                this.terminationEndOccurrencesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public string terminationEndBy {
            get {
                return this.terminationEndByField;
            }
            set {
                this.terminationEndByField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EDIFACTEnvelopeSettingsInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class EDIFACTEnvelopeSettingsInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string processingPriorityCodeField;
        
        private string communcationAgreementField;
        
        private bool testIndicatorField;
        
        private bool serviceStringAdviceField;
        
        private bool functionGroupHeaderField;
        
        private EDIFACTEnvelopeInfoList ediFACTEnvelopeListDataField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string processingPriorityCode {
            get {
                return this.processingPriorityCodeField;
            }
            set {
                this.processingPriorityCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string communcationAgreement {
            get {
                return this.communcationAgreementField;
            }
            set {
                this.communcationAgreementField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool testIndicator {
            get {
                return this.testIndicatorField;
            }
            set {
                this.testIndicatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool serviceStringAdvice {
            get {
                return this.serviceStringAdviceField;
            }
            set {
                this.serviceStringAdviceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool functionGroupHeader {
            get {
                return this.functionGroupHeaderField;
            }
            set {
                this.functionGroupHeaderField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public EDIFACTEnvelopeInfoList ediFACTEnvelopeListData {
            get {
                return this.ediFACTEnvelopeListDataField;
            }
            set {
                this.ediFACTEnvelopeListDataField = value;
            }
        }
    }
}
