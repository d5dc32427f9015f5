using System.Runtime.Serialization;
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "GetPulseMonDataForApplicationRequest", Namespace = "http://www.vendor.example/renretro/schemas/service/applicationMonitoring/1.0")]
    public class GetPulseMonDataForApplicationRequest : BaseRequest
    {

        private string biztalkApplicationNameField;

        private System.DateTime dateTimeField;

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string biztalkApplicationName
        {
            get
            {
                return this.biztalkApplicationNameField;
            }
            set
            {
                this.biztalkApplicationNameField = value;
            }
        }

        [DataMember(IsRequired = true)]
        public System.DateTime dateTime
        {
            get
            {
                return this.dateTimeField;
            }
            set
            {
                this.dateTimeField = value;
            }
        }
    }
}
