namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using MonitoringNTService = SELVETRO.Plugin.NTServices.Common.EntityObjects.MonitoringNTService;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(ItemName="service", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", Name="MonitoringNTServices")]
    [DebuggerStepThroughAttribute()]
    public class MonitoringNTServices : System.Collections.Generic.List<MonitoringNTService> {
        public MonitoringNTServices() {
        }
    }
}
