namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Diagnostics;
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ApiAuthDocOperation", Namespace="http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public class ApiAuthDocOperation : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string nameField;

        private bool isOperationSecuredField;

        private bool isMethodSecuredField;

        private bool isRolesDefinedField;

        private StringList rolesField;

        private bool isAnonymousField;

        private bool isLicenseCheckRelaxedField;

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

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public bool isOperationSecured
        {
            get
            {
                return this.isOperationSecuredField;
            }
            set
            {
                this.isOperationSecuredField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public bool isMethodSecured
        {
            get
            {
                return this.isMethodSecuredField;
            }
            set
            {
                this.isMethodSecuredField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public bool isRolesDefined
        {
            get
            {
                return this.isRolesDefinedField;
            }
            set
            {
                this.isRolesDefinedField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=4)]
        public StringList roles
        {
            get
            {
                return this.rolesField;
            }
            set
            {
                this.rolesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public bool isAnonymous
        {
            get
            {
                return this.isAnonymousField;
            }
            set
            {
                this.isAnonymousField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public bool isLicenseCheckRelaxed
        {
            get
            {
                return this.isLicenseCheckRelaxedField;
            }
            set
            {
                this.isLicenseCheckRelaxedField = value;
            }
        }
    }
}
