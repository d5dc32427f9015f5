namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetProfileInformationResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/ediManagement/1.0")]
    public partial class GetProfileInformationResponse : BaseResponse
    {
        private ProfileInformation profileInformationField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ProfileInformation profileInformation
        {
            get
            {
                return this.profileInformationField;
            }
            set
            {
                this.profileInformationField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetNumberOfTransactionsByTransactionTypeIdRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/ediManagement/1.0")]
    public partial class GetNumberOfTransactionsByTransactionTypeIdRequest : BaseRequest
    {
        private DateTimeRange dateTimeRangeField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public DateTimeRange dateTimeRange
        {
            get
            {
                return this.dateTimeRangeField;
            }
            set
            {
                this.dateTimeRangeField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetNumberOfTransactionsByTransactionTypeIdResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/ediManagement/1.0")]
    public partial class GetNumberOfTransactionsByTransactionTypeIdResponse : BaseResponse
    {
        private NumberOfTransactionsByTransactionTypeIdList numberOfTransactionsByTransactionTypeIdField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public NumberOfTransactionsByTransactionTypeIdList numberOfTransactionsByTransactionTypeId
        {
            get
            {
                return this.numberOfTransactionsByTransactionTypeIdField;
            }
            set
            {
                this.numberOfTransactionsByTransactionTypeIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="IdentitiesInfoList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName="identitiesInfo")]
    public class IdentitiesInfoList : System.Collections.Generic.List<IdentitiesInfo>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="CertificatesInfoList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName="certificatesInfo")]
    public class CertificatesInfoList : System.Collections.Generic.List<CertificatesInfo>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AdditionalInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0")]
    public partial class AdditionalInfo : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string nameField;

        private string valueField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AdditionalInfoList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName="additionalInfo")]
    public class AdditionalInfoList : System.Collections.Generic.List<AdditionalInfo>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ProfileInformationList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName="profileInformation")]
    public class ProfileInformationList : System.Collections.Generic.List<ProfileInformation>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="UsageIndicatorSettingsInfoList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/ediManagement/1.0", ItemName="usageIndicatorSettingsInfo")]
    public class UsageIndicatorSettingsInfoList : System.Collections.Generic.List<UsageIndicatorSettingsInfo>
    {
    }
}
