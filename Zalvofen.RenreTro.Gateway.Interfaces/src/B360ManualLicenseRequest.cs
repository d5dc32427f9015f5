namespace Zalvofen.RenreTro.Gateway.Interfaces
{
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/license/schemas/entity/1.0")]
    [System.Diagnostics.DebuggerStepThrough]
    public class B360ManualLicenseRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private ManualLicenseRequestType requestTypeField;

        private B360LicenseRequest LicenseRequestField;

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

        [DataMember(IsRequired = true)]
        public ManualLicenseRequestType requestType
        {
            get
            {
                return this.requestTypeField;
            }
            set
            {
                this.requestTypeField = value;
            }
        }

        [DataMember(EmitDefaultValue = false, IsRequired = true, Order = 1)]
        public B360LicenseRequest LicenseRequest
        {
            get
            {
                return this.LicenseRequestField;
            }
            set
            {
                this.LicenseRequestField = value;
            }
        }
    }
}
