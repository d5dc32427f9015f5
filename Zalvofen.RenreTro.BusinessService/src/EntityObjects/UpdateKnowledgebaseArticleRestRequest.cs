using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DebuggerStepThrough()]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "UpdateKnowledgebaseArticleRestRequest", Namespace = "http://www.acme.example/renretro/schemas/service/admin/1.0")]
    public class UpdateKnowledgebaseArticleRestRequest : BaseRequest
    {
        private KnowledgebaseOperation operationField;
        
        private KnowledgebaseSourceType sourceTypeField;
        
        private string sourceIdField;
        
        private KnowledgebaseArticle articleField;
        
        [DataMember(IsRequired = true)]
        public KnowledgebaseOperation operation
        {
            get
            {
                return this.operationField;
            }
            set
            {
                this.operationField = value;
            }
        }
        
        [DataMember(IsRequired = true)]
        public KnowledgebaseSourceType sourceType
        {
            get
            {
                return this.sourceTypeField;
            }
            set
            {
                this.sourceTypeField = value;
            }
        }
        
        [DataMember(EmitDefaultValue = false, IsRequired = true, Order = 2)]
        public string sourceId
        {
            get
            {
                return this.sourceIdField;
            }
            set
            {
                this.sourceIdField = value;
            }
        }
        
        [DataMember(EmitDefaultValue = false, IsRequired = true, Order = 3)]
        public KnowledgebaseArticle article
        {
            get
            {
                return this.articleField;
            }
            set
            {
                this.articleField = value;
            }
        }
    }
}
