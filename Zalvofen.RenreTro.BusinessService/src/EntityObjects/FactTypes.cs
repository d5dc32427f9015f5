namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <summary>
    /// FactTypes schema in namespace http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0: the required facts of one
    /// kind (XML, database or .NET) that a policy's rules bind to.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="FactTypes", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0", ItemName="RequiredFact")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class FactTypes : System.Collections.Generic.List<Zalvofen.RenreTro.BusinessService.EntityObjects.RequiredFact>
    {
    }
}
