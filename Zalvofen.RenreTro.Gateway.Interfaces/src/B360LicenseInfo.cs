namespace Zalvofen.RenreTro.Gateway.Interfaces {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="B360LicenseInfo", Namespace="http://www.vendor.example/renretro/license/schemas/entity/1.0")]
    public class B360LicenseInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int LicenseIdField;
        
        private int OrderIdField;
        
        private string OrderNumberField;
        
        private string LicenseCodeField;
        
        private string BizTalkAdminGroupField;
        
        private string MgmtSQLInstanceNameField;
        
        private string MgmtDatabaseNameField;
        
        private string BizTalkVersionField;
        
        private string RenreTroVersionField;
        
        private bool IsActiveLicenseField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int LicenseId {
            get {
                return this.LicenseIdField;
            }
            set {
                this.LicenseIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int OrderId {
            get {
                return this.OrderIdField;
            }
            set {
                this.OrderIdField = value;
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public string LicenseCode {
            get {
                return this.LicenseCodeField;
            }
            set {
                this.LicenseCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=4)]
        public string BizTalkAdminGroup {
            get {
                return this.BizTalkAdminGroupField;
            }
            set {
                this.BizTalkAdminGroupField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=5)]
        public string MgmtSQLInstanceName {
            get {
                return this.MgmtSQLInstanceNameField;
            }
            set {
                this.MgmtSQLInstanceNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=6)]
        public string MgmtDatabaseName {
            get {
                return this.MgmtDatabaseNameField;
            }
            set {
                this.MgmtDatabaseNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=7)]
        public string BizTalkVersion {
            get {
                return this.BizTalkVersionField;
            }
            set {
                this.BizTalkVersionField = value;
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public bool IsActiveLicense {
            get {
                return this.IsActiveLicenseField;
            }
            set {
                this.IsActiveLicenseField = value;
            }
        }
    }
}
