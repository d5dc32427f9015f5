namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Components", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/troubleshooter/1.0")]
    public partial class Components : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private Dependencies bt360DependenciesField;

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
        public Dependencies bt360Dependencies
        {
            get
            {
                return this.bt360DependenciesField;
            }
            set
            {
                this.bt360DependenciesField = value;
            }
        }
    }
}
