namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserAccessPoliciesConfiguration", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/environmentMgmt/1.0")]
    public class UserAccessPoliciesConfiguration : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string domainNameField;
        
        private string userNameField;
        
        private bool isSuperUserField;
        
        private bool isRoleField;
        
        private UserProfile profileField;
        
        private string serviceBusIdentityField;
        
        private UserAccessPolicy serializedUserAccessPolicyField;
        
        private OverwriteOption overwriteExistingUserAccessPolicyField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string domainName {
            get {
                return this.domainNameField;
            }
            set {
                this.domainNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string userName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool isSuperUser {
            get {
                return this.isSuperUserField;
            }
            set {
                this.isSuperUserField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool isRole {
            get {
                return this.isRoleField;
            }
            set {
                this.isRoleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public UserProfile profile {
            get {
                return this.profileField;
            }
            set {
                this.profileField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string serviceBusIdentity {
            get {
                return this.serviceBusIdentityField;
            }
            set {
                this.serviceBusIdentityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public UserAccessPolicy serializedUserAccessPolicy {
            get {
                return this.serializedUserAccessPolicyField;
            }
            set {
                this.serializedUserAccessPolicyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public OverwriteOption overwriteExistingUserAccessPolicy {
            get {
                return this.overwriteExistingUserAccessPolicyField;
            }
            set {
                this.overwriteExistingUserAccessPolicyField = value;
            }
        }
    }
}
