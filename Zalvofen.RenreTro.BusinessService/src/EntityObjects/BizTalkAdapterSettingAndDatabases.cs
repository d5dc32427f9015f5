namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BizTalkAdapterSetting", Namespace="http://www.schemas.example/monitoring/schemas/entity/platform/1.0")]
    public class BizTalkAdapterSetting : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string nameField;
        
        private string commentField;
        
        private SendHandlers sendHandlersField;
        
        private ReceiveHandlers receiveHandlersField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public string comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public SendHandlers sendHandlers {
            get {
                return this.sendHandlersField;
            }
            set {
                this.sendHandlersField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public ReceiveHandlers receiveHandlers {
            get {
                return this.receiveHandlersField;
            }
            set {
                this.receiveHandlersField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MessageBoxDatabase", Namespace="http://www.schemas.example/monitoring/schemas/entity/platform/1.0")]
    public class MessageBoxDatabase : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string nameField;
        
        private string sqlInstanceNameField;
        
        private string sqlPhysicalServerNameField;
        
        private ChoiceYesNoUnknown isClusteredField;
        
        private bool isMasterField;
        
        private bool isPublicationDisabledField;
        
        private BizTalkDatabaseType biztalkDatabaseTypeField;
        
        private ChoiceYesNoUnknown dataFileIsAutoGrowthEnabledField;
        
        private ChoiceYesNoUnknown logFileIsAutoGrowthEnabledField;
        
        private long dataFileSizeField;
        
        private long logFileSizeField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string sqlInstanceName {
            get {
                return this.sqlInstanceNameField;
            }
            set {
                this.sqlInstanceNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string sqlPhysicalServerName {
            get {
                return this.sqlPhysicalServerNameField;
            }
            set {
                this.sqlPhysicalServerNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public ChoiceYesNoUnknown isClustered {
            get {
                return this.isClusteredField;
            }
            set {
                this.isClusteredField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public bool isMaster {
            get {
                return this.isMasterField;
            }
            set {
                this.isMasterField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public bool isPublicationDisabled {
            get {
                return this.isPublicationDisabledField;
            }
            set {
                this.isPublicationDisabledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public BizTalkDatabaseType biztalkDatabaseType {
            get {
                return this.biztalkDatabaseTypeField;
            }
            set {
                this.biztalkDatabaseTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public ChoiceYesNoUnknown dataFileIsAutoGrowthEnabled {
            get {
                return this.dataFileIsAutoGrowthEnabledField;
            }
            set {
                this.dataFileIsAutoGrowthEnabledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public ChoiceYesNoUnknown logFileIsAutoGrowthEnabled {
            get {
                return this.logFileIsAutoGrowthEnabledField;
            }
            set {
                this.logFileIsAutoGrowthEnabledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public long dataFileSize {
            get {
                return this.dataFileSizeField;
            }
            set {
                this.dataFileSizeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public long logFileSize {
            get {
                return this.logFileSizeField;
            }
            set {
                this.logFileSizeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Database", Namespace="http://www.schemas.example/monitoring/schemas/entity/platform/1.0")]
    public class Database : object, System.Runtime.Serialization.IExtensibleDataObject {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string nameField;

        private string sqlInstanceNameField;

        private string sqlPhysicalServerNameField;

        private ChoiceYesNoUnknown isClusteredField;

        private BizTalkDatabaseType biztalkDatabaseTypeField;

        private ChoiceYesNoUnknown dataFileIsAutoGrowthEnabledField;

        private ChoiceYesNoUnknown logFileIsAutoGrowthEnabledField;

        private long dataFileSizeField;

        private long logFileSizeField;

        private long sizeField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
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

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string sqlInstanceName {
            get {
                return this.sqlInstanceNameField;
            }
            set {
                this.sqlInstanceNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string sqlPhysicalServerName {
            get {
                return this.sqlPhysicalServerNameField;
            }
            set {
                this.sqlPhysicalServerNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public ChoiceYesNoUnknown isClustered {
            get {
                return this.isClusteredField;
            }
            set {
                this.isClusteredField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public BizTalkDatabaseType biztalkDatabaseType {
            get {
                return this.biztalkDatabaseTypeField;
            }
            set {
                this.biztalkDatabaseTypeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public ChoiceYesNoUnknown dataFileIsAutoGrowthEnabled {
            get {
                return this.dataFileIsAutoGrowthEnabledField;
            }
            set {
                this.dataFileIsAutoGrowthEnabledField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public ChoiceYesNoUnknown logFileIsAutoGrowthEnabled {
            get {
                return this.logFileIsAutoGrowthEnabledField;
            }
            set {
                this.logFileIsAutoGrowthEnabledField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public long dataFileSize {
            get {
                return this.dataFileSizeField;
            }
            set {
                this.dataFileSizeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public long logFileSize {
            get {
                return this.logFileSizeField;
            }
            set {
                this.logFileSizeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public long size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
    }
}
