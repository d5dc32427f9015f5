using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.BRE
{
    [DataContract(Name = "BusinessRulesComposerResponse",Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/RuleComposer/1.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public class BusinessRulesComposerResponse : BaseResponse
    {
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public XDocument vocabs { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public List<XDocument> policies { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public List<XDocument> policy { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string policyXML { get; set; }
    }
}
