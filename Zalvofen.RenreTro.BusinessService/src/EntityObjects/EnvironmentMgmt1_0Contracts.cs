namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <summary>
    /// Update Knowledgebase article request object
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "UpdateKnowledgebaseArticleRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/environmentMgmt/1.0")]
    public partial class UpdateKnowledgebaseArticleRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private KnowledgebaseOperation operationField;

        private KnowledgebaseSourceType sourceTypeField;

        private string sourceIdField;

        private KnowledgebaseArticle articleField;

        private NameValueList tagValuesField;

        private string tagIdField;

        private string articleIdField;

        /// <summary>
        /// Gets or sets a temporary data storage attribute for future version support
        /// </summary>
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

        /// <summary>
        /// Gets or sets the operation field.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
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

        /// <summary>
        /// Gets or sets the soruce type.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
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

        /// <summary>
        /// Gets or sets the source identifier.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 2)]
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

        /// <summary>
        /// Gets or sets the article.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 3)]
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

        /// <summary>
        /// Gets or sets the tag values.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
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

        /// <summary>
        /// Gets or sets the tag identifier.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public string tagId
        {
            get
            {
                return this.tagIdField;
            }
            set
            {
                this.tagIdField = value;
            }
        }

        /// <summary>
        /// Gets or sets the article identifier.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        public string articleId
        {
            get
            {
                return this.articleIdField;
            }
            set
            {
                this.articleIdField = value;
            }
        }
    }

    /// <summary>
    /// Add Knowledgebase article request object
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "AddKnowledgebaseArticleRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/environmentMgmt/1.0")]
    public partial class AddKnowledgebaseArticleRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private KnowledgebaseSourceType sourceTypeField;

        private string sourceIdField;

        private KnowledgebaseArticle articleField;

        private NameValueList tagValuesField;

        /// <summary>
        /// Gets or sets a temporary data storage attribute for future version support
        /// </summary>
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

        /// <summary>
        /// Gets or sets the soruce type.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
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

        /// <summary>
        /// Gets or sets the source identifier.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 1)]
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

        /// <summary>
        /// Gets or sets the article.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 2)]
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

        /// <summary>
        /// Gets or sets the tag values.
        /// </summary>                
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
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

    /// <summary>
    /// Edit Knowledgebase article request object
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "EditKnowledgebaseArticleRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/environmentMgmt/1.0")]
    public partial class EditKnowledgebaseArticleRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private KnowledgebaseSourceType sourceTypeField;

        private string sourceIdField;

        private string articleIdField;

        private KnowledgebaseArticle articleField;

        private NameValueList tagValuesField;

        /// <summary>
        /// Gets or sets a temporary data storage attribute for future version support
        /// </summary>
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

        /// <summary>
        /// Gets or sets the soruce type.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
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

        /// <summary>
        /// Gets or sets the source identifier.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 1)]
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

        /// <summary>
        /// Gets or sets the article identifier.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string articleId
        {
            get
            {
                return this.articleIdField;
            }
            set
            {
                this.articleIdField = value;
            }
        }

        /// <summary>
        /// Gets or sets the article.
        /// </summary>     
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 3)]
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

        /// <summary>
        /// Gets or sets the tag values.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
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
