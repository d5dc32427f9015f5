namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetKnowledgebaseArticleResponse", Namespace = "http://schemas.example/renretro/schemas/service/environmentMgmt/1.0")]
    public class GetKnowledgebaseArticleResponse : BaseResponse
    {

        private KnowledgebaseArticle articleField;

        private NameValueList tagValuesField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public NameValueList tagValues
        {
            get
            {
                return this.tagValuesField;
            }
            set
            {
                this.tagValuesField = value;
            }
        }
    }
}
