#pragma warning disable 1591

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// BREDeploymentHistory schema in namespace http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="BREDeploymentHistory", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class BREDeploymentHistory : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string policyNameField;
        
        private long majorRevisionField;
        
        private long minorRevisionField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.BREPolicyStatus statusField;
        
        private string timestampField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string policyName
        {
            get
            {
                return this.policyNameField;
            }
            set
            {
                this.policyNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1, IsRequired=true)]
        public long majorRevision
        {
            get
            {
                return this.majorRevisionField;
            }
            set
            {
                this.majorRevisionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2, IsRequired=true)]
        public long minorRevision
        {
            get
            {
                return this.minorRevisionField;
            }
            set
            {
                this.minorRevisionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3, IsRequired=true)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.BREPolicyStatus status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4, EmitDefaultValue=false, IsRequired=true)]
        public string timestamp
        {
            get
            {
                return this.timestampField;
            }
            set
            {
                this.timestampField = value;
            }
        }
    }
    
    /// <summary>
    /// BREVocabulary schema in namespace http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="BREVocabulary", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class BREVocabulary : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string nameField;
        
        private string descriptiveNameField;
        
        private string descriptionField;
        
        private long majorRevisionField;
        
        private long minorRevisionField;
        
        private string modifiedByField;
        
        private string modifiedTimeField;
        
        private bool publishedField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.BREVocabularyDefinitionList vocabularyDefinitionListField;
        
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
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1, EmitDefaultValue=false)]
        public string descriptiveName
        {
            get
            {
                return this.descriptiveNameField;
            }
            set
            {
                this.descriptiveNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2, EmitDefaultValue=false)]
        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public long majorRevision
        {
            get
            {
                return this.majorRevisionField;
            }
            set
            {
                this.majorRevisionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public long minorRevision
        {
            get
            {
                return this.minorRevisionField;
            }
            set
            {
                this.minorRevisionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5, EmitDefaultValue=false)]
        public string modifiedBy
        {
            get
            {
                return this.modifiedByField;
            }
            set
            {
                this.modifiedByField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6, EmitDefaultValue=false)]
        public string modifiedTime
        {
            get
            {
                return this.modifiedTimeField;
            }
            set
            {
                this.modifiedTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public bool published
        {
            get
            {
                return this.publishedField;
            }
            set
            {
                this.publishedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8, EmitDefaultValue=false)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.BREVocabularyDefinitionList vocabularyDefinitionList
        {
            get
            {
                return this.vocabularyDefinitionListField;
            }
            set
            {
                this.vocabularyDefinitionListField = value;
            }
        }
    }
    
    /// <summary>
    /// BREPolicyAuditHistory schema in namespace http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="BREPolicyAuditHistory", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class BREPolicyAuditHistory : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string policyNameField;
        
        private long majorRevisionField;
        
        private long minorRevisionField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.BREPolicyStatus statusField;
        
        private string timestampField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string policyName
        {
            get
            {
                return this.policyNameField;
            }
            set
            {
                this.policyNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1, IsRequired=true)]
        public long majorRevision
        {
            get
            {
                return this.majorRevisionField;
            }
            set
            {
                this.majorRevisionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2, IsRequired=true)]
        public long minorRevision
        {
            get
            {
                return this.minorRevisionField;
            }
            set
            {
                this.minorRevisionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3, IsRequired=true)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.BREPolicyStatus status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4, EmitDefaultValue=false, IsRequired=true)]
        public string timestamp
        {
            get
            {
                return this.timestampField;
            }
            set
            {
                this.timestampField = value;
            }
        }
    }
    
    /// <summary>
    /// EncodedValue schema in namespace http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="EncodedValue", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class EncodedValue : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string valueField;
        
        private string base64Field;
        
        private string categoriesField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1, EmitDefaultValue=false, IsRequired=true)]
        public string base64
        {
            get
            {
                return this.base64Field;
            }
            set
            {
                this.base64Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2, EmitDefaultValue=false, IsRequired=true)]
        public string categories
        {
            get
            {
                return this.categoriesField;
            }
            set
            {
                this.categoriesField = value;
            }
        }
    }
    
    /// <summary>
    /// RequiredFactList schema in namespace http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="RequiredFactList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class RequiredFactList : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.FactTypes xmlField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.FactTypes dbField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.FactTypes netField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.FactTypes xml
        {
            get
            {
                return this.xmlField;
            }
            set
            {
                this.xmlField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1, EmitDefaultValue=false, IsRequired=true)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.FactTypes db
        {
            get
            {
                return this.dbField;
            }
            set
            {
                this.dbField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2, EmitDefaultValue=false, IsRequired=true)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.FactTypes net
        {
            get
            {
                return this.netField;
            }
            set
            {
                this.netField = value;
            }
        }
    }
    
    /// <summary>
    /// RequiredFact schema in namespace http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="RequiredFact", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class RequiredFact : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string factNameField;
        
        private bool isDataConnectionField;
        
        private string datasetNameField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string factName
        {
            get
            {
                return this.factNameField;
            }
            set
            {
                this.factNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isDataConnection
        {
            get
            {
                return this.isDataConnectionField;
            }
            set
            {
                this.isDataConnectionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2, EmitDefaultValue=false)]
        public string datasetName
        {
            get
            {
                return this.datasetNameField;
            }
            set
            {
                this.datasetNameField = value;
            }
        }
    }
}

#pragma warning restore 1591
