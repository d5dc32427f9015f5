using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.BizTalkArtifacts.Common.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ApplicationUnMappedArtifacts", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName = "applicationUnMappedArtifact")]
    public class ApplicationUnMappedArtifacts : List<ApplicationUnMappedArtifact>
    { }
}
