namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfiguredEnviroments", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/troubleshooter/1.0")]
    public class ConfiguredEnviroments : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        /// <summary>
        /// ExtensionData Field
        /// </summary>
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// enviromentName Field
        /// </summary>
        private string enviromentNameField;
        
        /// <summary>
        /// sqlInstanceName Field
        /// </summary>
        private string sqlInstanceNameField;
        
        /// <summary>
        /// databaseName Field
        /// </summary>
        private string databaseNameField;
        
        /// <summary>
        /// ntGroups Field
        /// </summary>
        private Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkNTGroups ntGroupsField;
        
        /// <summary>
        /// enviromentCheck Field
        /// </summary>
        private Zalvofen.RenreTro.BusinessService.EntityObjects.EnvironmentInfo enviromentCheckField;

        /// <summary>
        /// ExtensionData Property
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// enviromentName Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string enviromentName {
            get {
                return this.enviromentNameField;
            }
            set {
                this.enviromentNameField = value;
            }
        }
        
        /// <summary>
        /// sqlInstanceName Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string sqlInstanceName {
            get {
                return this.sqlInstanceNameField;
            }
            set {
                this.sqlInstanceNameField = value;
            }
        }
        
        /// <summary>
        /// databaseName Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string databaseName {
            get {
                return this.databaseNameField;
            }
            set {
                this.databaseNameField = value;
            }
        }
        
        /// <summary>
        /// ntGroups Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkNTGroups ntGroups {
            get {
                return this.ntGroupsField;
            }
            set {
                this.ntGroupsField = value;
            }
        }
        
        /// <summary>
        /// enviromentCheck Property
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.EnvironmentInfo enviromentCheck {
            get {
                return this.enviromentCheckField;
            }
            set {
                this.enviromentCheckField = value;
            }
        }
    }
}
