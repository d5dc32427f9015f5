namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CharacterSetSeparatorsInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CharacterSetSeparatorsInfo : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string schemaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string inputTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string componentElementSeparatorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataElementSeparatorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string decimalNotationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string releaseIndicatorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string replacementCharField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string segmentTerminatorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string segmentTerminatorSuffixField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool replaceSeparatorsInPayloadField;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public CharacterSetSeparatorsInfo()
        {
        }
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string schema
        {
            get
            {
                return this.schemaField;
            }
            set
            {
                this.schemaField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string inputType
        {
            get
            {
                return this.inputTypeField;
            }
            set
            {
                this.inputTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string componentElementSeparator
        {
            get
            {
                return this.componentElementSeparatorField;
            }
            set
            {
                this.componentElementSeparatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string dataElementSeparator
        {
            get
            {
                return this.dataElementSeparatorField;
            }
            set
            {
                this.dataElementSeparatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string decimalNotation
        {
            get
            {
                return this.decimalNotationField;
            }
            set
            {
                this.decimalNotationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string releaseIndicator
        {
            get
            {
                return this.releaseIndicatorField;
            }
            set
            {
                this.releaseIndicatorField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        public string replacementChar
        {
            get
            {
                return this.replacementCharField;
            }
            set
            {
                this.replacementCharField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string segmentTerminator
        {
            get
            {
                return this.segmentTerminatorField;
            }
            set
            {
                this.segmentTerminatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string segmentTerminatorSuffix
        {
            get
            {
                return this.segmentTerminatorSuffixField;
            }
            set
            {
                this.segmentTerminatorSuffixField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public bool replaceSeparatorsInPayload
        {
            get
            {
                return this.replaceSeparatorsInPayloadField;
            }
            set
            {
                this.replaceSeparatorsInPayloadField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidationSettingsInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ValidationSettingsInfo : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string messageTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ediValidationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool extendedValidationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string allowLeadingTrailingZerosField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string trailingSeparatorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool isDefaultField;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValidationSettingsInfo()
        {
        }
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string messageType
        {
            get
            {
                return this.messageTypeField;
            }
            set
            {
                this.messageTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool ediValidation
        {
            get
            {
                return this.ediValidationField;
            }
            set
            {
                this.ediValidationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool extendedValidation
        {
            get
            {
                return this.extendedValidationField;
            }
            set
            {
                this.extendedValidationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string allowLeadingTrailingZeros
        {
            get
            {
                return this.allowLeadingTrailingZerosField;
            }
            set
            {
                this.allowLeadingTrailingZerosField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string trailingSeparator
        {
            get
            {
                return this.trailingSeparatorField;
            }
            set
            {
                this.trailingSeparatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool isDefault
        {
            get
            {
                return this.isDefaultField;
            }
            set
            {
                this.isDefaultField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UsageIndicatorSettingsInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class UsageIndicatorSettingsInfo : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string schemaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GS1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GS2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GS3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GS4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GS5Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GS6Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GS7Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GS8Field;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UsageIndicatorSettingsInfo()
        {
        }
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string schema
        {
            get
            {
                return this.schemaField;
            }
            set
            {
                this.schemaField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string GS1
        {
            get
            {
                return this.GS1Field;
            }
            set
            {
                this.GS1Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string GS2
        {
            get
            {
                return this.GS2Field;
            }
            set
            {
                this.GS2Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string GS3
        {
            get
            {
                return this.GS3Field;
            }
            set
            {
                this.GS3Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string GS4
        {
            get
            {
                return this.GS4Field;
            }
            set
            {
                this.GS4Field = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public string GS5
        {
            get
            {
                return this.GS5Field;
            }
            set
            {
                this.GS5Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string GS6
        {
            get
            {
                return this.GS6Field;
            }
            set
            {
                this.GS6Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string GS7
        {
            get
            {
                return this.GS7Field;
            }
            set
            {
                this.GS7Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string GS8
        {
            get
            {
                return this.GS8Field;
            }
            set
            {
                this.GS8Field = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EnvelopeSettingsInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class EnvelopeSettingsInfo : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool isDefaultField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string transactionTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string releaseVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string schemaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GS1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GS2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GS3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GS4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GS5Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GS6Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GS7Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GS8Field;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EnvelopeSettingsInfo()
        {
        }
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isDefault
        {
            get
            {
                return this.isDefaultField;
            }
            set
            {
                this.isDefaultField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string transactionType
        {
            get
            {
                return this.transactionTypeField;
            }
            set
            {
                this.transactionTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string releaseVersion
        {
            get
            {
                return this.releaseVersionField;
            }
            set
            {
                this.releaseVersionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string schema
        {
            get
            {
                return this.schemaField;
            }
            set
            {
                this.schemaField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string GS1
        {
            get
            {
                return this.GS1Field;
            }
            set
            {
                this.GS1Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string GS2
        {
            get
            {
                return this.GS2Field;
            }
            set
            {
                this.GS2Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string GS3
        {
            get
            {
                return this.GS3Field;
            }
            set
            {
                this.GS3Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string GS4
        {
            get
            {
                return this.GS4Field;
            }
            set
            {
                this.GS4Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string GS5
        {
            get
            {
                return this.GS5Field;
            }
            set
            {
                this.GS5Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string GS6
        {
            get
            {
                return this.GS6Field;
            }
            set
            {
                this.GS6Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string GS7
        {
            get
            {
                return this.GS7Field;
            }
            set
            {
                this.GS7Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string GS8
        {
            get
            {
                return this.GS8Field;
            }
            set
            {
                this.GS8Field = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EDIFACTEnvelopeInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class EDIFACTEnvelopeInfo : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string schemaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UNG1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UNG21Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UNG22Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UNG31Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UNG32Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UNG6Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UNG71Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UNG72Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UNG73Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UNG8Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool isDefaultField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UNH21Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UNH22Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UNH23Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UNH24Field;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EDIFACTEnvelopeInfo()
        {
        }
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string schema
        {
            get
            {
                return this.schemaField;
            }
            set
            {
                this.schemaField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string UNG1
        {
            get
            {
                return this.UNG1Field;
            }
            set
            {
                this.UNG1Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string UNG21
        {
            get
            {
                return this.UNG21Field;
            }
            set
            {
                this.UNG21Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string UNG22
        {
            get
            {
                return this.UNG22Field;
            }
            set
            {
                this.UNG22Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string UNG31
        {
            get
            {
                return this.UNG31Field;
            }
            set
            {
                this.UNG31Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string UNG32
        {
            get
            {
                return this.UNG32Field;
            }
            set
            {
                this.UNG32Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string UNG6
        {
            get
            {
                return this.UNG6Field;
            }
            set
            {
                this.UNG6Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string UNG71
        {
            get
            {
                return this.UNG71Field;
            }
            set
            {
                this.UNG71Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string UNG72
        {
            get
            {
                return this.UNG72Field;
            }
            set
            {
                this.UNG72Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string UNG73
        {
            get
            {
                return this.UNG73Field;
            }
            set
            {
                this.UNG73Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string UNG8
        {
            get
            {
                return this.UNG8Field;
            }
            set
            {
                this.UNG8Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public bool isDefault
        {
            get
            {
                return this.isDefaultField;
            }
            set
            {
                this.isDefaultField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string UNH21
        {
            get
            {
                return this.UNH21Field;
            }
            set
            {
                this.UNH21Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string UNH22
        {
            get
            {
                return this.UNH22Field;
            }
            set
            {
                this.UNH22Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string UNH23
        {
            get
            {
                return this.UNH23Field;
            }
            set
            {
                this.UNH23Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string UNH24
        {
            get
            {
                return this.UNH24Field;
            }
            set
            {
                this.UNH24Field = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BasicSettingsInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class BasicSettingsInfo : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string authorizationQualifierField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string securityQualifierField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string authorizationValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string securityValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ISA2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ISA4Field;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BasicSettingsInfo()
        {
        }
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string authorizationQualifier
        {
            get
            {
                return this.authorizationQualifierField;
            }
            set
            {
                this.authorizationQualifierField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string securityQualifier
        {
            get
            {
                return this.securityQualifierField;
            }
            set
            {
                this.securityQualifierField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string authorizationValue
        {
            get
            {
                return this.authorizationValueField;
            }
            set
            {
                this.authorizationValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string securityValue
        {
            get
            {
                return this.securityValueField;
            }
            set
            {
                this.securityValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string ISA2
        {
            get
            {
                return this.ISA2Field;
            }
            set
            {
                this.ISA2Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string ISA4
        {
            get
            {
                return this.ISA4Field;
            }
            set
            {
                this.ISA4Field = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AcknowledgeSettingsInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AcknowledgeSettingsInfo : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool TA1ExpectedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool FAExpectedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool Ak2IK2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string versionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool isDonotBatchTA1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool isDonotBatchFAField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool enableAcknowledgmentAK901Field;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AcknowledgeSettingsInfo()
        {
        }
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool TA1Expected
        {
            get
            {
                return this.TA1ExpectedField;
            }
            set
            {
                this.TA1ExpectedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool FAExpected
        {
            get
            {
                return this.FAExpectedField;
            }
            set
            {
                this.FAExpectedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool Ak2IK2
        {
            get
            {
                return this.Ak2IK2Field;
            }
            set
            {
                this.Ak2IK2Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool isDonotBatchTA1
        {
            get
            {
                return this.isDonotBatchTA1Field;
            }
            set
            {
                this.isDonotBatchTA1Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool isDonotBatchFA
        {
            get
            {
                return this.isDonotBatchFAField;
            }
            set
            {
                this.isDonotBatchFAField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public bool enableAcknowledgmentAK901
        {
            get
            {
                return this.enableAcknowledgmentAK901Field;
            }
            set
            {
                this.enableAcknowledgmentAK901Field = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SchemaSettingsInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SchemaSettingsInfo : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string versionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string transactionTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string senderApplicationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string schemaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool isDefaultSchemaField;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public SchemaSettingsInfo()
        {
        }
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string transactionType
        {
            get
            {
                return this.transactionTypeField;
            }
            set
            {
                this.transactionTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string senderApplication
        {
            get
            {
                return this.senderApplicationField;
            }
            set
            {
                this.senderApplicationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string schema
        {
            get
            {
                return this.schemaField;
            }
            set
            {
                this.schemaField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool isDefaultSchema
        {
            get
            {
                return this.isDefaultSchemaField;
            }
            set
            {
                this.isDefaultSchemaField = value;
            }
        }
    }
}
