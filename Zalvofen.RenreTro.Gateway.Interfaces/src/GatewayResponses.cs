namespace Zalvofen.RenreTro.Gateway.Interfaces
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseResponse", Namespace="http://www.zalvofen.co.uk/renretro/license/schemas/entity/1.0")]
    public partial class BaseResponse : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private bool successField;

        private BaseErrors errorsField;

        private BaseWarnings warningsField;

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
        public bool success
        {
            get
            {
                return this.successField;
            }
            set
            {
                this.successField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public BaseErrors errors
        {
            get
            {
                return this.errorsField;
            }
            set
            {
                this.errorsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public BaseWarnings warnings
        {
            get
            {
                return this.warningsField;
            }
            set
            {
                this.warningsField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseError", Namespace="http://www.zalvofen.co.uk/renretro/license/schemas/entity/1.0")]
    public partial class BaseError : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string errorCodeField;

        private string descriptionField;

        private string stackTraceField;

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
        public string errorCode
        {
            get
            {
                return this.errorCodeField;
            }
            set
            {
                this.errorCodeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string stackTrace
        {
            get
            {
                return this.stackTraceField;
            }
            set
            {
                this.stackTraceField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="BaseErrors", Namespace="http://www.zalvofen.co.uk/renretro/license/schemas/entity/1.0", ItemName="error")]
    public class BaseErrors : System.Collections.Generic.List<BaseError>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseWarning", Namespace="http://www.zalvofen.co.uk/renretro/license/schemas/entity/1.0")]
    public partial class BaseWarning : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string warningCodeField;

        private string descriptionField;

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
        public string warningCode
        {
            get
            {
                return this.warningCodeField;
            }
            set
            {
                this.warningCodeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="BaseWarnings", Namespace="http://www.zalvofen.co.uk/renretro/license/schemas/entity/1.0", ItemName="warning")]
    public class BaseWarnings : System.Collections.Generic.List<BaseWarning>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ActivateB360LicenseResponse", Namespace="http://www.zalvofen.co.uk/renretro/license/schemas/entity/1.0")]
    public partial class ActivateB360LicenseResponse : BaseResponse
    {
        private B360LicenseResponse licenseResponseField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public B360LicenseResponse licenseResponse
        {
            get
            {
                return this.licenseResponseField;
            }
            set
            {
                this.licenseResponseField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeactivateB360LicenseResponse", Namespace="http://www.zalvofen.co.uk/renretro/license/schemas/entity/1.0")]
    public partial class DeactivateB360LicenseResponse : BaseResponse
    {
        private string messageField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDailyLimitResponse", Namespace="http://www.zalvofen.co.uk/renretro/license/schemas/entity/1.0")]
    public partial class GetDailyLimitResponse : BaseResponse
    {
        private int limitField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int limit
        {
            get
            {
                return this.limitField;
            }
            set
            {
                this.limitField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetDailyLimitResponse", Namespace="http://www.zalvofen.co.uk/renretro/license/schemas/entity/1.0")]
    public partial class SetDailyLimitResponse : BaseResponse
    {
        private int previouslimitField;

        private int newlimitField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int previouslimit
        {
            get
            {
                return this.previouslimitField;
            }
            set
            {
                this.previouslimitField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int newlimit
        {
            get
            {
                return this.newlimitField;
            }
            set
            {
                this.newlimitField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetMessagesSentTodayResponse", Namespace="http://www.zalvofen.co.uk/renretro/license/schemas/entity/1.0")]
    public partial class GetMessagesSentTodayResponse : GetDailyLimitResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetRemainingMessagesResponse", Namespace="http://www.zalvofen.co.uk/renretro/license/schemas/entity/1.0")]
    public partial class GetRemainingMessagesResponse : GetDailyLimitResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendMessageResponse", Namespace="http://www.zalvofen.co.uk/renretro/license/schemas/entity/1.0")]
    public partial class SendMessageResponse : BaseResponse
    {
    }
}
