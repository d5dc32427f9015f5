namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Diagnostics;
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LicenseRequest", Namespace="http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public class LicenseRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string orderNumberField;

        private string licenseCodeField;

        private LicenseEnvironmentType environmentTypeField;

        private bool enableAutoRenewalField;

        private bool agreeTermsField;

        private string renewedUserNameField;

        private string renewedUserEmailField;

        private ProductLicenseType productLicenseTypeField;

        private LicenseEdition licenseEditionField;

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

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string orderNumber
        {
            get
            {
                return this.orderNumberField;
            }
            set
            {
                this.orderNumberField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public string licenseCode
        {
            get
            {
                return this.licenseCodeField;
            }
            set
            {
                this.licenseCodeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public LicenseEnvironmentType environmentType
        {
            get
            {
                return this.environmentTypeField;
            }
            set
            {
                this.environmentTypeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public bool enableAutoRenewal
        {
            get
            {
                return this.enableAutoRenewalField;
            }
            set
            {
                this.enableAutoRenewalField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public bool agreeTerms
        {
            get
            {
                return this.agreeTermsField;
            }
            set
            {
                this.agreeTermsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=5)]
        public string renewedUserName
        {
            get
            {
                return this.renewedUserNameField;
            }
            set
            {
                this.renewedUserNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=6)]
        public string renewedUserEmail
        {
            get
            {
                return this.renewedUserEmailField;
            }
            set
            {
                this.renewedUserEmailField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public ProductLicenseType productLicenseType
        {
            get
            {
                return this.productLicenseTypeField;
            }
            set
            {
                this.productLicenseTypeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public LicenseEdition licenseEdition
        {
            get
            {
                return this.licenseEditionField;
            }
            set
            {
                this.licenseEditionField = value;
            }
        }
    }
}
