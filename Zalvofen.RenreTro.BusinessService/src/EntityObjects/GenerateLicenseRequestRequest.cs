using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "GenerateLicenseRequestRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public class GenerateLicenseRequestRequest : BaseRequest
    {
        private string companyField;
        private LicenseRequestEnvrionmentType environmentTypeField;
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string company
        {
            get
            {
                return this.companyField;
            }
            set
            {
                this.companyField = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LicenseRequestEnvrionmentType environmentType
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
    }
}
