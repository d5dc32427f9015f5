namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <summary>
    /// Manage service bus portal User request object
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ManageServiceBusPortalUserRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class ManageServiceBusPortalUserRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private ServiceBusPortalOperation operationField;

        private string userIdField;

        private string partnerIdField;

        private string firstNameField;

        private string lastNameField;

        private string userEmailAddressField;

        private bool isAdminField;

        private StringList siteNamesField;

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
        public ServiceBusPortalOperation operation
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
        /// Gets or sets the user identifier.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string userId
        {
            get
            {
                return this.userIdField;
            }
            set
            {
                this.userIdField = value;
            }
        }

        /// <summary>
        /// Gets or sets the partner id
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
        public string partnerId
        {
            get
            {
                return this.partnerIdField;
            }
            set
            {
                this.partnerIdField = value;
            }
        }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
        public string firstName
        {
            get
            {
                return this.firstNameField;
            }
            set
            {
                this.firstNameField = value;
            }
        }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
        public string lastName
        {
            get
            {
                return this.lastNameField;
            }
            set
            {
                this.lastNameField = value;
            }
        }

        /// <summary>
        /// Gets or sets the user email address.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public string userEmailAddress
        {
            get
            {
                return this.userEmailAddressField;
            }
            set
            {
                this.userEmailAddressField = value;
            }
        }

        /// <summary>
        /// Gets or sets the is admin field.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Order = 6)]
        public bool isAdmin
        {
            get
            {
                return this.isAdminField;
            }
            set
            {
                this.isAdminField = value;
            }
        }

        /// <summary>
        /// Gets or sets the Site names.
        /// </summary>        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)]
        public StringList siteNames
        {
            get
            {
                return this.siteNamesField;
            }
            set
            {
                this.siteNamesField = value;
            }
        }
    }

    /// <summary>
    /// Manage service bus portal Site request object
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ManageServiceBusPortalSiteRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class ManageServiceBusPortalSiteRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private ServiceBusPortalOperation operationField;

        private string siteIdField;

        private string partnerIdField;

        private string siteNameField;

        private string serviceBusNamespaceField;

        private string serviceBusIssuerField;

        private string serviceBusSecretKeyField;

        private string serviceBusEncryptedKeyField;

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
        public ServiceBusPortalOperation operation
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
        /// Gets or sets the site identifier.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string siteId
        {
            get
            {
                return this.siteIdField;
            }
            set
            {
                this.siteIdField = value;
            }
        }

        /// <summary>
        /// Gets or sets the partner identifier.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
        public string partnerId
        {
            get
            {
                return this.partnerIdField;
            }
            set
            {
                this.partnerIdField = value;
            }
        }

        /// <summary>
        /// Gets or sets the site name.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
        public string siteName
        {
            get
            {
                return this.siteNameField;
            }
            set
            {
                this.siteNameField = value;
            }
        }

        /// <summary>
        /// Gets or sets the service bus namespace.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
        public string serviceBusNamespace
        {
            get
            {
                return this.serviceBusNamespaceField;
            }
            set
            {
                this.serviceBusNamespaceField = value;
            }
        }

        /// <summary>
        /// Gets or sets the service bus issuer.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public string serviceBusIssuer
        {
            get
            {
                return this.serviceBusIssuerField;
            }
            set
            {
                this.serviceBusIssuerField = value;
            }
        }

        /// <summary>
        /// Gets or sets the service bus secret key.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        public string serviceBusSecretKey
        {
            get
            {
                return this.serviceBusSecretKeyField;
            }
            set
            {
                this.serviceBusSecretKeyField = value;
            }
        }

        /// <summary>
        /// Gets or sets the service bus encrypted key.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)]
        public string serviceBusEncryptedKey
        {
            get
            {
                return this.serviceBusEncryptedKeyField;
            }
            set
            {
                this.serviceBusEncryptedKeyField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "CopyDependenciesRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class CopyDependenciesRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string fileNameField;

        private string featureNameField;

        private string serverNameField;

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
        /// Gets or sets the source file path.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string fileName
        {
            get
            {
                return this.fileNameField;
            }
            set
            {
                this.fileNameField = value;
            }
        }

        /// <summary>
        /// Gets or sets the feature name.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 1)]
        public string featureName
        {
            get
            {
                return this.featureNameField;
            }
            set
            {
                this.featureNameField = value;
            }
        }

        /// <summary>
        /// Gets or sets the server name.
        /// </summary>        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string serverName
        {
            get
            {
                return this.serverNameField;
            }
            set
            {
                this.serverNameField = value;
            }
        }
    }
}
