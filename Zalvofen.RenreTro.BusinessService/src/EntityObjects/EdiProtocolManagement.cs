namespace Zalvofen.RenreTro.BusinessService.EntityObjects {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EDIAS2ProtocolSettings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class EDIAS2ProtocolSettings : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private bool enableMessageSignedField;

        private string algorithmMICField;

        private string signedCertificateField;

        private bool enableMessageEncryptedField;

        private string encryptedCertificateField;

        private string encryptionAlgorithmField;

        private bool enableMessageCompressedField;

        private bool enableUnfoldHTTPHeadersField;

        private bool enableRequestMDNField;

        private bool enableRequestSignedMDNField;

        private bool enableRequestAsynchronousMDNField;

        private string urlMDNField;

        private bool enableIgnoreSSLField;

        private bool enableHTTPExcept100Field;

        private bool enableHTTPConnectionAliveField;
        
        private bool enableInboundEncodedAS2MessagesField;
        
        private bool enableInboundDecodedAS2MessagesField;
        
        private bool enableOutboundMDNField;
        
        private bool enableReSendMDNField;
        
        private string resendIntervalField;
        
        private string resendIntervalInField;
        
        private string maxResendAttemptsField;
        
        private string stopAttemptingResendField;
        
        private string stopAttemptingResendInField;
        
        private string stopAttemptingHTTPField;
        
        private string stopAttemptingHTTPInField;
        
        private bool overrideSendPortSettingsField;
        
        private string httpRetryIntervalField;
        
        private string httpRetryIntervalInField;
        
        private string maxHTTPRetryAttemptsField;

        private string dispostionNotificationToField;
        
        private bool enableCheckCertificationField;

        private string defaultContentTypeField;

        private bool enableTransmitFileField;

        private string transmitFileOptionField;

        private string transmitFileNameField;
        
        private bool enableTransmitSuspendedMessageField;
        
        private bool overrideGroupSigningCertificateField;
        
        private string certificateThumbPrintField;

        private SendPortInfoList sendPortInfoDataField;

        private bool checkCertificationRevocationField;

        private bool checkDuplicateMessagesField;
        
        private string duplicateMessageDaysField;

        private bool useAgreementSettingsField;

        private bool receiverSignReuestField;

        private bool enableReceiveSettingsField;

        private string textMDNField;

        private bool enableSendMDNField;

        private bool enableSendSignedMDNField;

        private bool enableSendAsynchronousMDNField;

        private bool suspendedDuplicateMessagesField;
        
        private bool enableProcessInBoundMDNField;
        
        private bool enableMessageIgnoreSSLField;
        
        private bool enableMessageHttpExcept100Field;
        
        private bool enableMessageKeepHTTPField;
        
        private bool enableMessageUnfoldHTTPField;
        
        private bool enableAS2ReceiverInboundEncodedField;
        
        private bool enableAS2ReceiverInboundDecodedField;
        
        private bool enableAS2ReceiverOutboundMDNField;
        
        private bool enableValidationSuspendedDuplicatesField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool enableMessageSigned {
            get {
                return this.enableMessageSignedField;
            }
            set {
                this.enableMessageSignedField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string algorithmMIC {
            get {
                return this.algorithmMICField;
            }
            set {
                this.algorithmMICField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string signedCertificate {
            get {
                return this.signedCertificateField;
            }
            set {
                this.signedCertificateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool enableMessageEncrypted {
            get {
                return this.enableMessageEncryptedField;
            }
            set {
                this.enableMessageEncryptedField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string encryptedCertificate {
            get {
                return this.encryptedCertificateField;
            }
            set {
                this.encryptedCertificateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string encryptionAlgorithm {
            get {
                return this.encryptionAlgorithmField;
            }
            set {
                this.encryptionAlgorithmField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public bool enableMessageCompressed {
            get {
                return this.enableMessageCompressedField;
            }
            set {
                this.enableMessageCompressedField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public bool enableUnfoldHTTPHeaders {
            get {
                return this.enableUnfoldHTTPHeadersField;
            }
            set {
                this.enableUnfoldHTTPHeadersField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public bool enableRequestMDN {
            get {
                return this.enableRequestMDNField;
            }
            set {
                this.enableRequestMDNField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public bool enableRequestSignedMDN {
            get {
                return this.enableRequestSignedMDNField;
            }
            set {
                this.enableRequestSignedMDNField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public bool enableRequestAsynchronousMDN {
            get {
                return this.enableRequestAsynchronousMDNField;
            }
            set {
                this.enableRequestAsynchronousMDNField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string urlMDN {
            get {
                return this.urlMDNField;
            }
            set {
                this.urlMDNField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public bool enableIgnoreSSL {
            get {
                return this.enableIgnoreSSLField;
            }
            set {
                this.enableIgnoreSSLField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public bool enableHTTPExcept100 {
            get {
                return this.enableHTTPExcept100Field;
            }
            set {
                this.enableHTTPExcept100Field = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=14)]
        public bool enableHTTPConnectionAlive {
            get {
                return this.enableHTTPConnectionAliveField;
            }
            set {
                this.enableHTTPConnectionAliveField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=15)]
        public bool enableInboundEncodedAS2Messages {
            get {
                return this.enableInboundEncodedAS2MessagesField;
            }
            set {
                this.enableInboundEncodedAS2MessagesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=16)]
        public bool enableInboundDecodedAS2Messages {
            get {
                return this.enableInboundDecodedAS2MessagesField;
            }
            set {
                this.enableInboundDecodedAS2MessagesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=17)]
        public bool enableOutboundMDN {
            get {
                return this.enableOutboundMDNField;
            }
            set {
                this.enableOutboundMDNField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=18)]
        public bool enableReSendMDN {
            get {
                return this.enableReSendMDNField;
            }
            set {
                this.enableReSendMDNField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public string resendInterval {
            get {
                return this.resendIntervalField;
            }
            set {
                this.resendIntervalField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string resendIntervalIn {
            get {
                return this.resendIntervalInField;
            }
            set {
                this.resendIntervalInField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string maxResendAttempts {
            get {
                return this.maxResendAttemptsField;
            }
            set {
                this.maxResendAttemptsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=22)]
        public string stopAttemptingResend {
            get {
                return this.stopAttemptingResendField;
            }
            set {
                this.stopAttemptingResendField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=23)]
        public string stopAttemptingResendIn {
            get {
                return this.stopAttemptingResendInField;
            }
            set {
                this.stopAttemptingResendInField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=24)]
        public string stopAttemptingHTTP {
            get {
                return this.stopAttemptingHTTPField;
            }
            set {
                this.stopAttemptingHTTPField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=25)]
        public string stopAttemptingHTTPIn {
            get {
                return this.stopAttemptingHTTPInField;
            }
            set {
                this.stopAttemptingHTTPInField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=26)]
        public bool overrideSendPortSettings {
            get {
                return this.overrideSendPortSettingsField;
            }
            set {
                this.overrideSendPortSettingsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=27)]
        public string httpRetryInterval {
            get {
                return this.httpRetryIntervalField;
            }
            set {
                this.httpRetryIntervalField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=28)]
        public string httpRetryIntervalIn {
            get {
                return this.httpRetryIntervalInField;
            }
            set {
                this.httpRetryIntervalInField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=29)]
        public string maxHTTPRetryAttempts {
            get {
                return this.maxHTTPRetryAttemptsField;
            }
            set {
                this.maxHTTPRetryAttemptsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=30)]
        public string dispostionNotificationTo {
            get {
                return this.dispostionNotificationToField;
            }
            set {
                this.dispostionNotificationToField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=31)]
        public bool enableCheckCertification {
            get {
                return this.enableCheckCertificationField;
            }
            set {
                this.enableCheckCertificationField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=32)]
        public string defaultContentType {
            get {
                return this.defaultContentTypeField;
            }
            set {
                this.defaultContentTypeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=33)]
        public bool enableTransmitFile {
            get {
                return this.enableTransmitFileField;
            }
            set {
                this.enableTransmitFileField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=34)]
        public string transmitFileOption {
            get {
                return this.transmitFileOptionField;
            }
            set {
                this.transmitFileOptionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=35)]
        public string transmitFileName {
            get {
                return this.transmitFileNameField;
            }
            set {
                this.transmitFileNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=36)]
        public bool enableTransmitSuspendedMessage {
            get {
                return this.enableTransmitSuspendedMessageField;
            }
            set {
                this.enableTransmitSuspendedMessageField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=37)]
        public bool overrideGroupSigningCertificate {
            get {
                return this.overrideGroupSigningCertificateField;
            }
            set {
                this.overrideGroupSigningCertificateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=38)]
        public string certificateThumbPrint {
            get {
                return this.certificateThumbPrintField;
            }
            set {
                this.certificateThumbPrintField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=39)]
        public SendPortInfoList sendPortInfoData {
            get {
                return this.sendPortInfoDataField;
            }
            set {
                this.sendPortInfoDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=40)]
        public bool checkCertificationRevocation {
            get {
                return this.checkCertificationRevocationField;
            }
            set {
                this.checkCertificationRevocationField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=41)]
        public bool checkDuplicateMessages {
            get {
                return this.checkDuplicateMessagesField;
            }
            set {
                this.checkDuplicateMessagesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=42)]
        public string duplicateMessageDays {
            get {
                return this.duplicateMessageDaysField;
            }
            set {
                this.duplicateMessageDaysField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=43)]
        public bool useAgreementSettings {
            get {
                return this.useAgreementSettingsField;
            }
            set {
                this.useAgreementSettingsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=44)]
        public bool receiverSignReuest {
            get {
                return this.receiverSignReuestField;
            }
            set {
                this.receiverSignReuestField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=45)]
        public bool enableReceiveSettings {
            get {
                return this.enableReceiveSettingsField;
            }
            set {
                this.enableReceiveSettingsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=46)]
        public string textMDN {
            get {
                return this.textMDNField;
            }
            set {
                this.textMDNField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=47)]
        public bool enableSendMDN {
            get {
                return this.enableSendMDNField;
            }
            set {
                this.enableSendMDNField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=48)]
        public bool enableSendSignedMDN {
            get {
                return this.enableSendSignedMDNField;
            }
            set {
                this.enableSendSignedMDNField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=49)]
        public bool enableSendAsynchronousMDN {
            get {
                return this.enableSendAsynchronousMDNField;
            }
            set {
                this.enableSendAsynchronousMDNField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=50)]
        public bool suspendedDuplicateMessages {
            get {
                return this.suspendedDuplicateMessagesField;
            }
            set {
                this.suspendedDuplicateMessagesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=51)]
        public bool enableProcessInBoundMDN {
            get {
                return this.enableProcessInBoundMDNField;
            }
            set {
                this.enableProcessInBoundMDNField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=52)]
        public bool enableMessageIgnoreSSL {
            get {
                return this.enableMessageIgnoreSSLField;
            }
            set {
                this.enableMessageIgnoreSSLField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=53)]
        public bool enableMessageHttpExcept100 {
            get {
                return this.enableMessageHttpExcept100Field;
            }
            set {
                this.enableMessageHttpExcept100Field = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=54)]
        public bool enableMessageKeepHTTP {
            get {
                return this.enableMessageKeepHTTPField;
            }
            set {
                this.enableMessageKeepHTTPField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=55)]
        public bool enableMessageUnfoldHTTP {
            get {
                return this.enableMessageUnfoldHTTPField;
            }
            set {
                this.enableMessageUnfoldHTTPField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=56)]
        public bool enableAS2ReceiverInboundEncoded {
            get {
                return this.enableAS2ReceiverInboundEncodedField;
            }
            set {
                this.enableAS2ReceiverInboundEncodedField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=57)]
        public bool enableAS2ReceiverInboundDecoded {
            get {
                return this.enableAS2ReceiverInboundDecodedField;
            }
            set {
                this.enableAS2ReceiverInboundDecodedField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=58)]
        public bool enableAS2ReceiverOutboundMDN {
            get {
                return this.enableAS2ReceiverOutboundMDNField;
            }
            set {
                this.enableAS2ReceiverOutboundMDNField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=59)]
        public bool enableValidationSuspendedDuplicates {
            get {
                return this.enableValidationSuspendedDuplicatesField;
            }
            set {
                this.enableValidationSuspendedDuplicatesField = value;
            }
        }

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EDIFACTEDIProtocolSettings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class EDIFACTEDIProtocolSettings : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private EDIFACTBasicSettingsInfo basicSettingsDataField;

        private EDIFACTAcknowledgeSettingsInfo acknowledgeSettingsDataField;

        private AdvancedSettingsInfo advancedSettingsDataField;

        private EDIFACTSchemaSettingsInfoList schemaSettingsDataField;

        private SendPortInfoList sendPortInfoDataField;

        private TransactionSetListSettings transactionSetListSettingDataField;

        private BatchConfigurationInfoList batchConfigurationDataField;

        private InterchangeLocalHostSettings interchangeLocalHostSettingDataField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public EDIFACTBasicSettingsInfo basicSettingsData {
            get {
                return this.basicSettingsDataField;
            }
            set {
                this.basicSettingsDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public EDIFACTAcknowledgeSettingsInfo acknowledgeSettingsData {
            get {
                return this.acknowledgeSettingsDataField;
            }
            set {
                this.acknowledgeSettingsDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public AdvancedSettingsInfo advancedSettingsData {
            get {
                return this.advancedSettingsDataField;
            }
            set {
                this.advancedSettingsDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public EDIFACTSchemaSettingsInfoList schemaSettingsData {
            get {
                return this.schemaSettingsDataField;
            }
            set {
                this.schemaSettingsDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public SendPortInfoList sendPortInfoData {
            get {
                return this.sendPortInfoDataField;
            }
            set {
                this.sendPortInfoDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public TransactionSetListSettings transactionSetListSettingData {
            get {
                return this.transactionSetListSettingDataField;
            }
            set {
                this.transactionSetListSettingDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public BatchConfigurationInfoList batchConfigurationData {
            get {
                return this.batchConfigurationDataField;
            }
            set {
                this.batchConfigurationDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public InterchangeLocalHostSettings interchangeLocalHostSettingData {
            get {
                return this.interchangeLocalHostSettingDataField;
            }
            set {
                this.interchangeLocalHostSettingDataField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EDIX12ProtocolSettings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class EDIX12ProtocolSettings : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private BasicSettingsInfo basicSettingsDataField;

        private AcknowledgeSettingsInfo acknowledgeSettingsDataField;

        private SchemaSettingsInfoList schemaSettingsDataField;

        private AdvancedSettingsInfo advancedSettingsDataField;

        private InterchangeLocalHostSettings interchangeLocalHostSettingDataField;

        private TransactionSetListSettings transactionSetListSettingDataField;

        private SendPortInfoList sendPortInfoDataField;

        private BatchConfigurationInfoList batchConfigurationDataField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public BasicSettingsInfo basicSettingsData {
            get {
                return this.basicSettingsDataField;
            }
            set {
                this.basicSettingsDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public AcknowledgeSettingsInfo acknowledgeSettingsData {
            get {
                return this.acknowledgeSettingsDataField;
            }
            set {
                this.acknowledgeSettingsDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public SchemaSettingsInfoList schemaSettingsData {
            get {
                return this.schemaSettingsDataField;
            }
            set {
                this.schemaSettingsDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public AdvancedSettingsInfo advancedSettingsData {
            get {
                return this.advancedSettingsDataField;
            }
            set {
                this.advancedSettingsDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public InterchangeLocalHostSettings interchangeLocalHostSettingData {
            get {
                return this.interchangeLocalHostSettingDataField;
            }
            set {
                this.interchangeLocalHostSettingDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public TransactionSetListSettings transactionSetListSettingData {
            get {
                return this.transactionSetListSettingDataField;
            }
            set {
                this.transactionSetListSettingDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public SendPortInfoList sendPortInfoData {
            get {
                return this.sendPortInfoDataField;
            }
            set {
                this.sendPortInfoDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public BatchConfigurationInfoList batchConfigurationData {
            get {
                return this.batchConfigurationDataField;
            }
            set {
                this.batchConfigurationDataField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="SendPortInfoList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName="sendPortInfo")]
    public class SendPortInfoList : System.Collections.Generic.List<SendPortInfo> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendPortInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class SendPortInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string nameField;

        private string uriField;

        private string applicationNameField;
        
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string uri {
            get {
                return this.uriField;
            }
            set {
                this.uriField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string applicationName {
            get {
                return this.applicationNameField;
            }
            set {
                this.applicationNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EDIFACTBasicSettingsInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public class EDIFACTBasicSettingsInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string syntaxVersionField;

        private string senderReverseRoutingAddressField;

        private string receiverReverseRoutingAddressField;

        private string recipientReferencePasswordQualifierField;

        private string recipientReferencePasswordValueField;
        
        private string applicationReferenceIdField;

        private string senderInternalIdentificationField;

        private string senderInternalSubIdentificationField;

        private string applicationReferenceID1Field;

        private string recipientInternalIdentificationField;

        private string recipientInternalSubIdentificationField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string syntaxVersion {
            get {
                return this.syntaxVersionField;
            }
            set {
                this.syntaxVersionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string senderReverseRoutingAddress {
            get {
                return this.senderReverseRoutingAddressField;
            }
            set {
                this.senderReverseRoutingAddressField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string receiverReverseRoutingAddress {
            get {
                return this.receiverReverseRoutingAddressField;
            }
            set {
                this.receiverReverseRoutingAddressField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string recipientReferencePasswordQualifier {
            get {
                return this.recipientReferencePasswordQualifierField;
            }
            set {
                this.recipientReferencePasswordQualifierField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string recipientReferencePasswordValue {
            get {
                return this.recipientReferencePasswordValueField;
            }
            set {
                this.recipientReferencePasswordValueField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string applicationReferenceId {
            get {
                return this.applicationReferenceIdField;
            }
            set {
                this.applicationReferenceIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string senderInternalIdentification {
            get {
                return this.senderInternalIdentificationField;
            }
            set {
                this.senderInternalIdentificationField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string senderInternalSubIdentification {
            get {
                return this.senderInternalSubIdentificationField;
            }
            set {
                this.senderInternalSubIdentificationField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name="applicationReferenceID", EmitDefaultValue=false, Order=8)]
        public string applicationReferenceID1 {
            get {
                return this.applicationReferenceID1Field;
            }
            set {
                this.applicationReferenceID1Field = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string recipientInternalIdentification {
            get {
                return this.recipientInternalIdentificationField;
            }
            set {
                this.recipientInternalIdentificationField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string recipientInternalSubIdentification {
            get {
                return this.recipientInternalSubIdentificationField;
            }
            set {
                this.recipientInternalSubIdentificationField = value;
            }
        }
    }
}
