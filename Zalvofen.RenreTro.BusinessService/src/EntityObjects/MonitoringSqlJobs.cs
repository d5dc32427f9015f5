namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using MonitoringSqlJob = SELVETRO.Plugin.SqlJobs.Common.EntityObjects.MonitoringSqlJob;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(ItemName="sqlJob", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", Name="MonitoringSqlJobs")]
    [DebuggerStepThroughAttribute()]
    public class MonitoringSqlJobs : System.Collections.Generic.List<MonitoringSqlJob> {
        public MonitoringSqlJobs() {
        }
    }
}
