namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HostThrottling", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    public class HostThrottling : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private ThrottlingThreshold throttlingThresholdField;
        
        private ThrottlingSettings publishingThrottlingField;
        
        private ThrottlingSettings processingThrottlingField;
        
        private int maxNumberOfMessagingEngineThreadsPerCPUField;
        
        private string hostNameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public ThrottlingThreshold throttlingThreshold {
            get {
                return this.throttlingThresholdField;
            }
            set {
                this.throttlingThresholdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public ThrottlingSettings publishingThrottling {
            get {
                return this.publishingThrottlingField;
            }
            set {
                this.publishingThrottlingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public ThrottlingSettings processingThrottling {
            get {
                return this.processingThrottlingField;
            }
            set {
                this.processingThrottlingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public int maxNumberOfMessagingEngineThreadsPerCPU {
            get {
                return this.maxNumberOfMessagingEngineThreadsPerCPUField;
            }
            set {
                this.maxNumberOfMessagingEngineThreadsPerCPUField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=4)]
        public string hostName {
            get {
                return this.hostNameField;
            }
            set {
                this.hostNameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ThrottlingThreshold", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    public class ThrottlingThreshold : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int internalMessageQueueSizeField;
        
        private int databaseConnectionsPerCPUField;
        
        private int threadsPerCPUField;
        
        private int inprocessMessagesPerCPUField;
        
        private int messageCountInDatabaseField;
        
        private ThrottlingMemoryUsage memoryUsageField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int internalMessageQueueSize {
            get {
                return this.internalMessageQueueSizeField;
            }
            set {
                this.internalMessageQueueSizeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public int databaseConnectionsPerCPU {
            get {
                return this.databaseConnectionsPerCPUField;
            }
            set {
                this.databaseConnectionsPerCPUField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public int threadsPerCPU {
            get {
                return this.threadsPerCPUField;
            }
            set {
                this.threadsPerCPUField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public int inprocessMessagesPerCPU {
            get {
                return this.inprocessMessagesPerCPUField;
            }
            set {
                this.inprocessMessagesPerCPUField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public int messageCountInDatabase {
            get {
                return this.messageCountInDatabaseField;
            }
            set {
                this.messageCountInDatabaseField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=5)]
        public ThrottlingMemoryUsage memoryUsage {
            get {
                return this.memoryUsageField;
            }
            set {
                this.memoryUsageField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RegistryCLRHosting", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    public class RegistryCLRHosting : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private long maxIOThreadsField;
        
        private long maxWorkerThreadsField;
        
        private long minIOThreadsField;
        
        private long minWorkerThreadsField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long maxIOThreads {
            get {
                return this.maxIOThreadsField;
            }
            set {
                this.maxIOThreadsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long maxWorkerThreads {
            get {
                return this.maxWorkerThreadsField;
            }
            set {
                this.maxWorkerThreadsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long minIOThreads {
            get {
                return this.minIOThreadsField;
            }
            set {
                this.minIOThreadsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long minWorkerThreads {
            get {
                return this.minWorkerThreadsField;
            }
            set {
                this.minWorkerThreadsField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DaysOfWeek", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    public class DaysOfWeek : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool MonField;
        
        private bool TueField;
        
        private bool WedField;
        
        private bool ThuField;
        
        private bool FriField;
        
        private bool SatField;
        
        private bool SunField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool Mon {
            get {
                return this.MonField;
            }
            set {
                this.MonField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool Tue {
            get {
                return this.TueField;
            }
            set {
                this.TueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool Wed {
            get {
                return this.WedField;
            }
            set {
                this.WedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public bool Thu {
            get {
                return this.ThuField;
            }
            set {
                this.ThuField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public bool Fri {
            get {
                return this.FriField;
            }
            set {
                this.FriField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public bool Sat {
            get {
                return this.SatField;
            }
            set {
                this.SatField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public bool Sun {
            get {
                return this.SunField;
            }
            set {
                this.SunField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DateTimeRange", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    public class DateTimeRange : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string fromField;
        
        private string toField;
        
        private string rangeField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string from {
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string to {
            get {
                return this.toField;
            }
            set {
                this.toField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public string range {
            get {
                return this.rangeField;
            }
            set {
                this.rangeField = value;
            }
        }
    }
}
