using System.Runtime.Serialization;
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "GetAlertHistoryByNCRequest", Namespace = "http://www.vendor.example/renretro/schemas/service/alert/1.0")]
    public class GetAlertHistoryByNCRequest : BaseRequest
    {

        private CompositeFilter filterField;

        private int maxMatchesField;

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public CompositeFilter filter
        {
            get
            {
                return this.filterField;
            }
            set
            {
                this.filterField = value;
            }
        }

        [DataMember(IsRequired = true)]
        public int maxMatches
        {
            get
            {
                return this.maxMatchesField;
            }
            set
            {
                this.maxMatchesField = value;
            }
        }
    }
}
