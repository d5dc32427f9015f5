namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", Name="Transform")]
    public class Transform : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string nameField;
        
        private string descriptionField;
        
        private string applicationNameField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.Schema sourceSchemaField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.Schema targetSchemaField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.BtsAssembly btsAssemblyField;
        
        private string assemblyQualifiedNameField;
        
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
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string applicationName {
            get {
                return this.applicationNameField;
            }
            set {
                this.applicationNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.Schema sourceSchema {
            get {
                return this.sourceSchemaField;
            }
            set {
                this.sourceSchemaField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.Schema targetSchema {
            get {
                return this.targetSchemaField;
            }
            set {
                this.targetSchemaField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.BtsAssembly btsAssembly {
            get {
                return this.btsAssemblyField;
            }
            set {
                this.btsAssemblyField = value;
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
