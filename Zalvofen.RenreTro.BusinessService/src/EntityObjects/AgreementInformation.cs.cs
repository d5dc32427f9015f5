namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AgreementInformation", Namespace="http://schemas.example/renretro/schemas/entity/ediManagement/1.0")]
    public class AgreementInformation : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string nameField;
        
        private string descriptionField;
        
        private string hostPartnerField;
        
        private string hostProfileField;
        
        private string guestPartnerField;
        
        private string guestProfileField;
        
        private string protocolField;
        
        private string hostQualifierField;
        
        private string hostQualifierValueField;
        
        private string guestQualifierField;
        
        private string guestQualifierValueField;
        
        private bool enableNRRField;

        private EDIX12ProtocolSettings receiveProtocolSettingsField;

        private EDIX12ProtocolSettings senderProtocolSettingsField;

        private EDIFACTEDIProtocolSettings ediFACTReceiveProtocolSettingsField;

        private EDIFACTEDIProtocolSettings ediFACTSenderProtocolSettingsField;

        private EDIAS2ProtocolSettings as2ReceiveProtocolSettingsField;

        private EDIAS2ProtocolSettings as2SendProtocolSettingsField;

        private string hostProtocolSetField;

        private string guestProtocolSetField;

        private bool enableAgreementField;

        private string agreementEndOptionField;

        private string agreementStartDateField;

        private string agreementEndDateField;

        private AdditionalInfoList additionalInfoDataField;

        private string agreementText1Field;

        private string agreementText2Field;

        private bool enableLogErrorsField;

        private bool enableLogWarningsField;

        private bool enableReportingField;

        private bool enableStoreMessageField;

        private AdditionalInfoList agreementResolversField;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="Needed for XML Serialization")]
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
        public string hostPartner {
            get {
                return this.hostPartnerField;
            }
            set {
                this.hostPartnerField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string hostProfile {
            get {
                return this.hostProfileField;
            }
            set {
                this.hostProfileField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string guestPartner {
            get {
                return this.guestPartnerField;
            }
            set {
                this.guestPartnerField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string guestProfile {
            get {
                return this.guestProfileField;
            }
            set {
                this.guestProfileField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string protocol {
            get {
                return this.protocolField;
            }
            set {
                this.protocolField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string hostQualifier {
            get {
                return this.hostQualifierField;
            }
            set {
                this.hostQualifierField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string hostQualifierValue {
            get {
                return this.hostQualifierValueField;
            }
            set {
                this.hostQualifierValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string guestQualifier {
            get {
                return this.guestQualifierField;
            }
            set {
                this.guestQualifierField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string guestQualifierValue {
            get {
                return this.guestQualifierValueField;
            }
            set {
                this.guestQualifierValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public bool enableNRR {
            get {
                return this.enableNRRField;
            }
            set {
                this.enableNRRField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public EDIX12ProtocolSettings receiveProtocolSettings {
            get {
                return this.receiveProtocolSettingsField;
            }
            set {
                this.receiveProtocolSettingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public EDIX12ProtocolSettings senderProtocolSettings {
            get {
                return this.senderProtocolSettingsField;
            }
            set {
                this.senderProtocolSettingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public EDIFACTEDIProtocolSettings ediFACTReceiveProtocolSettings {
            get {
                return this.ediFACTReceiveProtocolSettingsField;
            }
            set {
                this.ediFACTReceiveProtocolSettingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public EDIFACTEDIProtocolSettings ediFACTSenderProtocolSettings {
            get {
                return this.ediFACTSenderProtocolSettingsField;
            }
            set {
                this.ediFACTSenderProtocolSettingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public EDIAS2ProtocolSettings as2ReceiveProtocolSettings {
            get {
                return this.as2ReceiveProtocolSettingsField;
            }
            set {
                this.as2ReceiveProtocolSettingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public EDIAS2ProtocolSettings as2SendProtocolSettings {
            get {
                return this.as2SendProtocolSettingsField;
            }
            set {
                this.as2SendProtocolSettingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public string hostProtocolSet {
            get {
                return this.hostProtocolSetField;
            }
            set {
                this.hostProtocolSetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public string guestProtocolSet {
            get {
                return this.guestProtocolSetField;
            }
            set {
                this.guestProtocolSetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=20)]
        public bool enableAgreement {
            get {
                return this.enableAgreementField;
            }
            set {
                this.enableAgreementField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string agreementEndOption {
            get {
                return this.agreementEndOptionField;
            }
            set {
                this.agreementEndOptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=22)]
        public string agreementStartDate {
            get {
                return this.agreementStartDateField;
            }
            set {
                this.agreementStartDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=23)]
        public string agreementEndDate {
            get {
                return this.agreementEndDateField;
            }
            set {
                this.agreementEndDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=24)]
        public AdditionalInfoList additionalInfoData {
            get {
                return this.additionalInfoDataField;
            }
            set {
                this.additionalInfoDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=25)]
        public string agreementText1 {
            get {
                return this.agreementText1Field;
            }
            set {
                this.agreementText1Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=26)]
        public string agreementText2 {
            get {
                return this.agreementText2Field;
            }
            set {
                this.agreementText2Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=27)]
        public bool enableLogErrors {
            get {
                return this.enableLogErrorsField;
            }
            set {
                this.enableLogErrorsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=28)]
        public bool enableLogWarnings {
            get {
                return this.enableLogWarningsField;
            }
            set {
                this.enableLogWarningsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=29)]
        public bool enableReporting {
            get {
                return this.enableReportingField;
            }
            set {
                this.enableReportingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=30)]
        public bool enableStoreMessage {
            get {
                return this.enableStoreMessageField;
            }
            set {
                this.enableStoreMessageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=31)]
        public AdditionalInfoList agreementResolvers {
            get {
                return this.agreementResolversField;
            }
            set {
                this.agreementResolversField = value;
            }
        }
    }
}
