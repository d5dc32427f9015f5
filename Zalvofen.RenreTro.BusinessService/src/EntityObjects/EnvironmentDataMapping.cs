using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="EnvironmentDataMapping", Namespace="http://www.zalvofen.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public class EnvironmentDataMapping : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private NameValueList biztalkServerNamesField;
        
        private NameValueList sqlServerNamesField;
        
        private NameValueList sqlServerInstanceNamesField;
        
        private NameValueList eventLogServerNamesField;
        
        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public NameValueList biztalkServerNames {
            get {
                return this.biztalkServerNamesField;
            }
            set {
                this.biztalkServerNamesField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public NameValueList sqlServerNames {
            get {
                return this.sqlServerNamesField;
            }
            set {
                this.sqlServerNamesField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public NameValueList sqlServerInstanceNames {
            get {
                return this.sqlServerInstanceNamesField;
            }
            set {
                this.sqlServerInstanceNamesField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public NameValueList eventLogServerNames {
            get {
                return this.eventLogServerNamesField;
            }
            set {
                this.eventLogServerNamesField = value;
            }
        }
    }
}
