namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SavedQueriesConfiguration", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/environmentMgmt/1.0")]
    public class SavedQueriesConfiguration : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string idField;
        
        private string nameField;
        
        private SaveQueryType queryTypeField;
        
        private string querySubTypeField;
        
        private CompositeFilter serializedCompositeFilterField;
        
        private int maxMatchesField;
        
        private bool userNameField;
        
        private bool showInDashboardField;
        
        private OverwriteOption overwriteExistingSavedQueriesField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public SaveQueryType queryType {
            get {
                return this.queryTypeField;
            }
            set {
                this.queryTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public string querySubType {
            get {
                return this.querySubTypeField;
            }
            set {
                this.querySubTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public CompositeFilter serializedCompositeFilter {
            get {
                return this.serializedCompositeFilterField;
            }
            set {
                this.serializedCompositeFilterField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public int maxMatches {
            get {
                return this.maxMatchesField;
            }
            set {
                this.maxMatchesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public bool userName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public bool showInDashboard {
            get {
                return this.showInDashboardField;
            }
            set {
                this.showInDashboardField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public OverwriteOption overwriteExistingSavedQueries {
            get {
                return this.overwriteExistingSavedQueriesField;
            }
            set {
                this.overwriteExistingSavedQueriesField = value;
            }
        }
    }
}
