using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="GetMessageBoxKPIRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/analyticsService/1.0")]
    public class GetMessageBoxKPIRequest : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private DateTimeRange dateTimeRangeField;
        
        private string environmentIdField;
        
        private string messageBoxServerField;
        
        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public DateTimeRange dateTimeRange {
            get {
                return this.dateTimeRangeField;
            }
            set {
                this.dateTimeRangeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string environmentId {
            get {
                return this.environmentIdField;
            }
            set {
                this.environmentIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string messageBoxServer {
            get {
                return this.messageBoxServerField;
            }
            set {
                this.messageBoxServerField = value;
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ManagePerformanceMetricsConfigurationRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/analyticsService/1.0")]
    public class ManagePerformanceMetricsConfigurationRequest : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private string environmentIdField;

        private string serverNameField;

        private PerformanceMetrics performanceMetricCountersField;

        public ExtensionDataObject ExtensionData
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string environmentId {
            get {
                return this.environmentIdField;
            }
            set {
                this.environmentIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string serverName {
            get {
                return this.serverNameField;
            }
            set {
                this.serverNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public PerformanceMetrics performanceMetricCounters {
            get {
                return this.performanceMetricCountersField;
            }
            set {
                this.performanceMetricCountersField = value;
            }
        }

    }
}
