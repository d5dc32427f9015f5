namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    #pragma warning disable 1591
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ActiveDirectoryCheck", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/troubleshooter/1.0")]
    public class ActiveDirectoryCheck : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private PermissionStatus builtInAdministratorsGroupField;
        
        private PermissionStatus bizTalkServerAdministratorsGroupField;
        
        private PermissionStatus bizTalkServerOperatorsGroupField;
        
        private PermissionStatus bizTalkApplicationUsersGroupField;
        
        private PermissionStatus bizTalkIsolatedHostUsersGroupField;
        
        private PermissionStatus ssoAdministratorsGroupField;
        
        private PermissionStatus sqlSysAdminRoleField;
        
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
        public PermissionStatus builtInAdministratorsGroup {
            get {
                return this.builtInAdministratorsGroupField;
            }
            set {
                this.builtInAdministratorsGroupField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public PermissionStatus bizTalkServerAdministratorsGroup {
            get {
                return this.bizTalkServerAdministratorsGroupField;
            }
            set {
                this.bizTalkServerAdministratorsGroupField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public PermissionStatus bizTalkServerOperatorsGroup {
            get {
                return this.bizTalkServerOperatorsGroupField;
            }
            set {
                this.bizTalkServerOperatorsGroupField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public PermissionStatus bizTalkApplicationUsersGroup {
            get {
                return this.bizTalkApplicationUsersGroupField;
            }
            set {
                this.bizTalkApplicationUsersGroupField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public PermissionStatus bizTalkIsolatedHostUsersGroup {
            get {
                return this.bizTalkIsolatedHostUsersGroupField;
            }
            set {
                this.bizTalkIsolatedHostUsersGroupField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public PermissionStatus ssoAdministratorsGroup {
            get {
                return this.ssoAdministratorsGroupField;
            }
            set {
                this.ssoAdministratorsGroupField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public PermissionStatus sqlSysAdminRole {
            get {
                return this.sqlSysAdminRoleField;
            }
            set {
                this.sqlSysAdminRoleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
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
