namespace Zalvofen.RenreTro.Gateway.Interfaces
{
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/license/schemas/entity/1.0")]
    [System.Diagnostics.DebuggerStepThrough]
    public class B360ManualLicenseResponse : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string EnvironmentIdField;

        private string OrderNumberField;

        private string LicenseCodeField;

        private string RequesterNameField;

        private string RequesterEmailField;

        private B360LicenseResponse LicenseResponseField;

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

        [DataMember(EmitDefaultValue = false, IsRequired = true)]
        public string EnvironmentId
        {
            get
            {
                return this.EnvironmentIdField;
            }
            set
            {
                this.EnvironmentIdField = value;
            }
        }

        [DataMember(EmitDefaultValue = false, IsRequired = true)]
        public string OrderNumber
        {
            get
            {
                return this.OrderNumberField;
            }
            set
            {
                this.OrderNumberField = value;
            }
        }

        [DataMember(EmitDefaultValue = false, IsRequired = true, Order = 2)]
        public string LicenseCode
        {
            get
            {
                return this.LicenseCodeField;
            }
            set
            {
                this.LicenseCodeField = value;
            }
        }

        [DataMember(EmitDefaultValue = false, IsRequired = true, Order = 3)]
        public string RequesterName
        {
            get
            {
                return this.RequesterNameField;
            }
            set
            {
                this.RequesterNameField = value;
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 4)]
        public string RequesterEmail
        {
            get
            {
                return this.RequesterEmailField;
            }
            set
            {
                this.RequesterEmailField = value;
            }
        }

        [DataMember(EmitDefaultValue = false, IsRequired = true, Order = 5)]
        public B360LicenseResponse LicenseResponse
        {
            get
            {
                return this.LicenseResponseField;
            }
            set
            {
                this.LicenseResponseField = value;
            }
        }
    }
}
