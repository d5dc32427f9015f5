namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    #pragma warning disable 1591
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigFileCheck", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/troubleshooter/1.0")]
    public class ConfigFileCheck : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private PermissionStatus webConfigCheckField;
        
        private PermissionStatus monitorConfigCheckField;
        
        private PermissionStatus analyticsConfigCheckField;
        
        private ExceptionDetailCollection exceptionDetailsField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PermissionStatus webConfigCheck {
            get {
                return this.webConfigCheckField;
            }
            set {
                this.webConfigCheckField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public PermissionStatus monitorConfigCheck {
            get {
                return this.monitorConfigCheckField;
            }
            set {
                this.monitorConfigCheckField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public PermissionStatus analyticsConfigCheck {
            get {
                return this.analyticsConfigCheckField;
            }
            set {
                this.analyticsConfigCheckField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public ExceptionDetailCollection exceptionDetails {
            get {
                return this.exceptionDetailsField;
            }
            set {
                this.exceptionDetailsField = value;
            }
        }
    }

    #pragma warning restore 1591
}
