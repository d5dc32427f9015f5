namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ExportEnvironmentDataResponse", Namespace = "http://schemas.example/renretro/schemas/service/environmentMgmt/1.0")]
    public class ExportEnvironmentDataResponse : BaseResponse
    {

        private ExportData exportDataField;

        private string exportDataUrlField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ExportData exportData
        {
            get
            {
                return this.exportDataField;
            }
            set
            {
                this.exportDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string exportDataUrl
        {
            get
            {
                return this.exportDataUrlField;
            }
            set
            {
                this.exportDataUrlField = value;
            }
        }
    }
}
