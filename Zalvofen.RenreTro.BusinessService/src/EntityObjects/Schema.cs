namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", Name="Schema")]
    public class Schema : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string nameField;
        
        private bool isDocumentSchemaField;
        
        private bool isPropertySchemaField;
        
        private string applicationNameField;
        
        private string descriptionField;
        
        private bool alwaysTrackAllPropertiesField;
        
        private string assemblyQualifiedNameField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.BtsAssembly btsAssemblyField;
        
        private string rootNameField;
        
        private string targetNamespaceField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.SchemaType typeField;
        
        private string xmlContentField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.SchemaPropertyCollection propertiesField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.TrackedPropertyCollection trackedPropertiesField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool isDocumentSchema {
            get {
                return this.isDocumentSchemaField;
            }
            set {
                this.isDocumentSchemaField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool isPropertySchema {
            get {
                return this.isPropertySchemaField;
            }
            set {
                this.isPropertySchemaField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string applicationName {
            get {
                return this.applicationNameField;
            }
            set {
                this.applicationNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool alwaysTrackAllProperties {
            get {
                return this.alwaysTrackAllPropertiesField;
            }
            set {
                this.alwaysTrackAllPropertiesField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string assemblyQualifiedName {
            get {
                return this.assemblyQualifiedNameField;
            }
            set {
                this.assemblyQualifiedNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.BtsAssembly btsAssembly {
            get {
                return this.btsAssemblyField;
            }
            set {
                this.btsAssemblyField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string rootName {
            get {
                return this.rootNameField;
            }
            set {
                this.rootNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string targetNamespace {
            get {
                return this.targetNamespaceField;
            }
            set {
                this.targetNamespaceField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.SchemaType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string xmlContent {
            get {
                return this.xmlContentField;
            }
            set {
                this.xmlContentField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.SchemaPropertyCollection properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.TrackedPropertyCollection trackedProperties {
            get {
                return this.trackedPropertiesField;
            }
            set {
                this.trackedPropertiesField = value;
            }
        }
        
        /// <remarks/>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
    }
}
