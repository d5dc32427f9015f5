namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    public partial class BaseRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private BaseRequestContext contextField;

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
        public BaseRequestContext context
        {
            get
            {
                return this.contextField;
            }
            set
            {
                this.contextField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseRequestContext", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    public partial class BaseRequestContext : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string callerReferenceField;

        private BizTalkEnvironmentSetting environmentSettingsField;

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
        public string callerReference
        {
            get
            {
                return this.callerReferenceField;
            }
            set
            {
                this.callerReferenceField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public BizTalkEnvironmentSetting environmentSettings
        {
            get
            {
                return this.environmentSettingsField;
            }
            set
            {
                this.environmentSettingsField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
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
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseError", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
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
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="BaseErrors", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0", ItemName="error")]
    public class BaseErrors : System.Collections.Generic.List<BaseError>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseWarning", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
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
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="BaseWarnings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0", ItemName="warning")]
    public class BaseWarnings : System.Collections.Generic.List<BaseWarning>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="StringList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0", ItemName="item")]
    public class StringList : System.Collections.Generic.List<string>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ValueList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0", ItemName="value")]
    public class ValueList : System.Collections.Generic.List<string>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="IntegerList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0", ItemName="item")]
    public class IntegerList : System.Collections.Generic.List<int>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NameValue", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    public partial class NameValue : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string PropKeyField;

        private string PropValueField;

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
        public string PropKey
        {
            get
            {
                return this.PropKeyField;
            }
            set
            {
                this.PropKeyField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string PropValue
        {
            get
            {
                return this.PropValueField;
            }
            set
            {
                this.PropValueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="NameValueList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0", ItemName="nameValue")]
    public class NameValueList : System.Collections.Generic.List<NameValue>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BizTalkEnvironmentSetting", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    public partial class BizTalkEnvironmentSetting : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string idField;

        private string nameField;

        private string mgmtDbSqlInstanceNameField;

        private string mgmtDbNameField;

        private string licenseKeyField;

        private bool isLicenseActiveField;

        private bool isEnvironmentAvailableField;

        private string colorCodeField;

        private LicensePolicy licensePolicyField;

        private UserAccessPolicy userAccessPolicyField;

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
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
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
        public string mgmtDbSqlInstanceName
        {
            get
            {
                return this.mgmtDbSqlInstanceNameField;
            }
            set
            {
                this.mgmtDbSqlInstanceNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string mgmtDbName
        {
            get
            {
                return this.mgmtDbNameField;
            }
            set
            {
                this.mgmtDbNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string licenseKey
        {
            get
            {
                return this.licenseKeyField;
            }
            set
            {
                this.licenseKeyField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isLicenseActive
        {
            get
            {
                return this.isLicenseActiveField;
            }
            set
            {
                this.isLicenseActiveField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isEnvironmentAvailable
        {
            get
            {
                return this.isEnvironmentAvailableField;
            }
            set
            {
                this.isEnvironmentAvailableField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string colorCode
        {
            get
            {
                return this.colorCodeField;
            }
            set
            {
                this.colorCodeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public LicensePolicy licensePolicy
        {
            get
            {
                return this.licensePolicyField;
            }
            set
            {
                this.licensePolicyField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public UserAccessPolicy userAccessPolicy
        {
            get
            {
                return this.userAccessPolicyField;
            }
            set
            {
                this.userAccessPolicyField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="BizTalkEnvironmentSettings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0", ItemName="environmentSetting")]
    public class BizTalkEnvironmentSettings : System.Collections.Generic.List<BizTalkEnvironmentSetting>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AdminServiceResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class AdminServiceResponse : BaseResponse
    {
    }
}
