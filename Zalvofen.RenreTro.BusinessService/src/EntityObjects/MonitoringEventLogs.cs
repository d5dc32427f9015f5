namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(ItemName="eventLog", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", Name="MonitoringEventLogs")]
    [DebuggerStepThroughAttribute()]
    public class MonitoringEventLogs : System.Collections.Generic.List<MonitoringEventLog> {
        public MonitoringEventLogs() {
        }
    }
}
