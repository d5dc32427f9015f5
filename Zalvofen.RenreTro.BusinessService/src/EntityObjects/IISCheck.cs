namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    #pragma warning disable 1591
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="IISCheck", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/troubleshooter/1.0")]
    public class IISCheck : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private PermissionStatus windowsAuthenticationEnabledField;
        
        private PermissionStatus renreTroAdminServiceAccessibleField;
        
        private PermissionStatus handlerMappingsConfiguredField;
        
        private PermissionStatus renreTroAppPoolConfiguredField;
        
        private PermissionStatus aspNETInstalledField;
        
        private PermissionStatus wcfHTTPActivationField;
        
        private PermissionStatus app32BitEnabledField;
        
        private PermissionStatus staticConetentInstalledField;
        
        private ExceptionDetailCollection exceptionDetailsField;
        
        private PermissionStatus urlRewriteExtensionEnabledField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PermissionStatus windowsAuthenticationEnabled {
            get {
                return this.windowsAuthenticationEnabledField;
            }
            set {
                this.windowsAuthenticationEnabledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public PermissionStatus renreTroAdminServiceAccessible {
            get {
                return this.renreTroAdminServiceAccessibleField;
            }
            set {
                this.renreTroAdminServiceAccessibleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public PermissionStatus handlerMappingsConfigured {
            get {
                return this.handlerMappingsConfiguredField;
            }
            set {
                this.handlerMappingsConfiguredField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public PermissionStatus renreTroAppPoolConfigured {
            get {
                return this.renreTroAppPoolConfiguredField;
            }
            set {
                this.renreTroAppPoolConfiguredField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public PermissionStatus aspNETInstalled {
            get {
                return this.aspNETInstalledField;
            }
            set {
                this.aspNETInstalledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public PermissionStatus wcfHTTPActivation {
            get {
                return this.wcfHTTPActivationField;
            }
            set {
                this.wcfHTTPActivationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public PermissionStatus app32BitEnabled {
            get {
                return this.app32BitEnabledField;
            }
            set {
                this.app32BitEnabledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public PermissionStatus staticConetentInstalled {
            get {
                return this.staticConetentInstalledField;
            }
            set {
                this.staticConetentInstalledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public ExceptionDetailCollection exceptionDetails {
            get {
                return this.exceptionDetailsField;
            }
            set {
                this.exceptionDetailsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public PermissionStatus urlRewriteExtensionEnabled {
            get {
                return this.urlRewriteExtensionEnabledField;
            }
            set {
                this.urlRewriteExtensionEnabledField = value;
            }
        }
    }

    #pragma warning restore 1591
}
