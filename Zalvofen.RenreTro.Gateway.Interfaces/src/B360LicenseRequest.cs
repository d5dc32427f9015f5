namespace Zalvofen.RenreTro.Gateway.Interfaces {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="B360LicenseRequest", Namespace="http://www.vendor.example/renretro/license/schemas/entity/1.0")]
    public class B360LicenseRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string EnvironmentIdField;
        
        private EnvironmentType EnvironmentTypeField;
        
        private string OrderNumberField;
        
        private string LicenseCodeField;
        
        private string AdminUserGroupField;
        
        private string MgmtSqlInstanceNameField;
        
        private string MgmtDatabaseNameField;
        
        private string BizTalkServerVersionField;
        
        private BizTalkServerEdition BizTalkServerEditionField;
        
        private string RenreTroVersionField;
        
        private string RequesterNameField;
        
        private string RequesterEmailField;
        
        private int NoOfBizTalkServersField;
        
        private int NoOfBizTalkApplicationsField;
        
        private ProductLicenseType ProductLicenseTypeField;
        
        private string MachineNameField;
        
        private bool OnlyValidateField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string EnvironmentId {
            get {
                return this.EnvironmentIdField;
            }
            set {
                this.EnvironmentIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public EnvironmentType EnvironmentType {
            get {
                return this.EnvironmentTypeField;
            }
            set {
                this.EnvironmentTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string OrderNumber {
            get {
                return this.OrderNumberField;
            }
            set {
                this.OrderNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public string LicenseCode {
            get {
                return this.LicenseCodeField;
            }
            set {
                this.LicenseCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public string AdminUserGroup {
            get {
                return this.AdminUserGroupField;
            }
            set {
                this.AdminUserGroupField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=4)]
        public string MgmtSqlInstanceName {
            get {
                return this.MgmtSqlInstanceNameField;
            }
            set {
                this.MgmtSqlInstanceNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=5)]
        public string MgmtDatabaseName {
            get {
                return this.MgmtDatabaseNameField;
            }
            set {
                this.MgmtDatabaseNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=6)]
        public string BizTalkServerVersion {
            get {
                return this.BizTalkServerVersionField;
            }
            set {
                this.BizTalkServerVersionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public BizTalkServerEdition BizTalkServerEdition {
            get {
                return this.BizTalkServerEditionField;
            }
            set {
                this.BizTalkServerEditionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=8)]
        public string RenreTroVersion {
            get {
                return this.RenreTroVersionField;
            }
            set {
                this.RenreTroVersionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=9)]
        public string RequesterName {
            get {
                return this.RequesterNameField;
            }
            set {
                this.RequesterNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string RequesterEmail {
            get {
                return this.RequesterEmailField;
            }
            set {
                this.RequesterEmailField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public int NoOfBizTalkServers {
            get {
                return this.NoOfBizTalkServersField;
            }
            set {
                this.NoOfBizTalkServersField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public int NoOfBizTalkApplications {
            get {
                return this.NoOfBizTalkApplicationsField;
            }
            set {
                this.NoOfBizTalkApplicationsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public ProductLicenseType ProductLicenseType {
            get {
                return this.ProductLicenseTypeField;
            }
            set {
                this.ProductLicenseTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=14)]
        public string MachineName {
            get {
                return this.MachineNameField;
            }
            set {
                this.MachineNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=15)]
        public bool OnlyValidate {
            get {
                return this.OnlyValidateField;
            }
            set {
                this.OnlyValidateField = value;
            }
        }
    }
}
