namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LicenseActivationRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class LicenseActivationRequest : BaseRequest
    {
        private LicenseRequest licenseRequestField;

        private bool isManualActivationField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public LicenseRequest licenseRequest
        {
            get
            {
                return this.licenseRequestField;
            }
            set
            {
                this.licenseRequestField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isManualActivation
        {
            get
            {
                return this.isManualActivationField;
            }
            set
            {
                this.isManualActivationField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LicenseActivationResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class LicenseActivationResponse : BaseResponse
    {
        private string manualActivationCodeField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string manualActivationCode
        {
            get
            {
                return this.manualActivationCodeField;
            }
            set
            {
                this.manualActivationCodeField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LicenseDeactivationRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class LicenseDeactivationRequest : BaseRequest
    {
        private LicenseRequest licenseRequestField;

        private bool isManualDeactivationField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public LicenseRequest licenseRequest
        {
            get
            {
                return this.licenseRequestField;
            }
            set
            {
                this.licenseRequestField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isManualDeactivation
        {
            get
            {
                return this.isManualDeactivationField;
            }
            set
            {
                this.isManualDeactivationField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LicenseDeactivationResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class LicenseDeactivationResponse : BaseResponse
    {
        private string manualDeactivationCodeField;

        private BaseInformationCollection informationField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string manualDeactivationCode
        {
            get
            {
                return this.manualDeactivationCodeField;
            }
            set
            {
                this.manualDeactivationCodeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public BaseInformationCollection information
        {
            get
            {
                return this.informationField;
            }
            set
            {
                this.informationField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SubmitManualLicenseActivationRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class SubmitManualLicenseActivationRequest : BaseRequest
    {
        private string encryptedResponseField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string encryptedResponse
        {
            get
            {
                return this.encryptedResponseField;
            }
            set
            {
                this.encryptedResponseField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SubmitManualLicenseActivationResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class SubmitManualLicenseActivationResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RemoveLicenseActivationRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class RemoveLicenseActivationRequest : BaseRequest
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RemoveLicenseActivationResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class RemoveLicenseActivationResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GenerateLicenseRequestResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GenerateLicenseRequestResponse : BaseResponse
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="LicenseActivationList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName="licenseActivation")]
    public class LicenseActivationList : System.Collections.Generic.List<LicenseActivation>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LicenseExpirationTrigger", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class LicenseExpirationTrigger : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="LicenseExpirationTriggerCollection", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName="licenseExpirationTrigger")]
    public class LicenseExpirationTriggerCollection : System.Collections.Generic.List<LicenseExpirationTrigger>
    {
    }
}
