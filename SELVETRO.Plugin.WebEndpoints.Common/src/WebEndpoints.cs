namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects {
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [CollectionDataContract(Name="WebEndpoints", Namespace="http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint", ItemName="webEndpoints")]
    public class WebEndpoints : System.Collections.Generic.List<WebEndpoint>, IExtensibleDataObject {
        private ExtensionDataObject extensionDataField;
        
        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
    }
}
