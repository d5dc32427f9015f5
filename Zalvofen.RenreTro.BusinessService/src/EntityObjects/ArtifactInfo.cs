using System.Runtime.Serialization;
using Microsoft.BizTalk.ExplorerOM;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ArtifactInfo", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
   public class ArtifactInfo : IExtensibleDataObject
   { 
       public ExtensionDataObject ExtensionData { get; set; }

       [DataMember(EmitDefaultValue=false)]
       public string artifactName { get; set; }

       [DataMember(EmitDefaultValue = false)]
       public string artifactType { get; set; }

       [DataMember(IsRequired = true,Order=2)]
       public int applicationStatus { get; set; }

       [DataMember(IsRequired = true, Order = 3)]
       public bool isTwoWay { get; set; }

       [DataMember(IsRequired = true, Order = 4)]
       public ReceivePort receivePort { get; set; }

       [DataMember(IsRequired = true, Order = 5)]
       public SendPort sendPort { get; set; }
       
  }
}
