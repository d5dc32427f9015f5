namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SQLServerNodeName", Namespace="http://www.vendor.example/renretro/schemas/entity/alert/1.0")]
    public class SQLServerNodeName : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string serverNameField;
        
        private bool isClusteredField;
        
        private string activeServerNameField;
        
        private string passiveServerNameField;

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
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool isClustered
        {
            get
            {
                return this.isClusteredField;
            }
            set
            {
                this.isClusteredField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string activeServerName
        {
            get
            {
                return this.activeServerNameField;
            }
            set
            {
                this.activeServerNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string passiveServerName
        {
            get
            {
                return this.passiveServerNameField;
            }
            set
            {
                this.passiveServerNameField = value;
            }
        }
    }
}
