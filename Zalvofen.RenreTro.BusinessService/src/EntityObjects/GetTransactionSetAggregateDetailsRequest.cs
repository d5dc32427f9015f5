using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DebuggerStepThrough()]
    [DataContractAttribute(Name = "GetTransactionSetAggregateDetailsRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/ediManagementService/1.0")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class GetTransactionSetAggregateDetailsRequest : BaseRequest
    {
        private CompositeFilter compositeFilterField;

        private int maxMatchesField;

        [DataMemberAttribute(EmitDefaultValue = false)]
        public CompositeFilter compositeFilter
        {
            get
            {
                return this.compositeFilterField;
            }
            set
            {
                this.compositeFilterField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true)]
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
